/*
 * Emits the body of a generated count method by filling the count query template. The select list
 * comes from the loaded classes, the arguments forwarded to the parse method come from the sort
 * and filter lists, and optional max-result and first-result clauses are added. The constructor
 * stores the lists, but MaxResults and FirstResult are assigned separately and read only when
 * Generate runs. Left unassigned they stay 0, which is written in as a literal. -1 leaves the
 * clause out, and CsObjectLoader.MethodParameter makes the clause depend on a method argument.
 */
using System.Collections.Generic;
using System.Text;
using rallaVex.CsGen.CS.Templates;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsHbmLoader_CountMethodBody : CsMethodBody
	{
		private List<CsClass> LoadedClasses {get;set;}
		private string ParseMethodName {get;set;}
		
		internal int MaxResults {get;set;}
		internal int FirstResult {get;set;}

		private List<CsHbmQueryParameter> FilterParameters {get;set;}
		private List<CsSortProperty> SortProperties {get;set;}

		internal CsHbmLoader_CountMethodBody( List<CsClass> loadedClasses, string parseMethodName, 
		                                     List<CsHbmQueryParameter> filterParameters, List<CsSortProperty> sortProperties)
		{
			// Init lists sort properties before filter parameters, the reverse of the constructor,
			// so the arguments here must stay matched by name.
			Init( loadedClasses, parseMethodName, sortProperties, filterParameters);
		}
		private void Init( List<CsClass> loadedClasses, string parseMethodName, List<CsSortProperty> sortProperties, List<CsHbmQueryParameter> filterParameters)
		{
			this.LoadedClasses = loadedClasses;
			this.FilterParameters = filterParameters;
			this.SortProperties = sortProperties;
			this.ParseMethodName = parseMethodName;
		}
		public override void Generate( StringBuilder builder)
		{
			TextTemplate t = TemplateFactory.GetHbmQuery_Count();
			t["parseMethodName"] = ParseMethodName;
			t["selectedItem"] = GetSelectedItems();
			t["extraParameters"] = GetExtraParameters();

			SetMaxResults(t);
	    SetFirstResult(t);

			builder.Append(t.GetFilledInTemplate());
		}
		/// <summary>
		/// Builds the argument list in this order: an empty first entry, then a literal null when
		/// any sort property exists, then each filter parameter's name in list order.
		/// </summary>
		private string GetExtraParameters()
     {
     	List<string> parameterNames = new List<string>();

      parameterNames.Add("");
      
      if( SortProperties.Count > 0)
      	parameterNames.Add( "null");

      // each parameter
      foreach( CsHbmQueryParameter parameter in FilterParameters)
      {
        parameterNames.Add(parameter.CsParameter.Name);
      }

	    return Parsing.Join(parameterNames, ", ");
     }
		/// <summary>
		/// -1 skips the clause entirely and leaves the template's maxResults key unset.
		/// </summary>
		private void SetMaxResults( TextTemplate queryTemplate)
		{
			if( MaxResults != -1 )
				queryTemplate["maxResults"] = GetMaxResults();
		}
    private void SetFirstResult( TextTemplate queryTemplate)
    {
      if( FirstResult != -1 )
        queryTemplate["firstResult"] = GetFirstResult();
    }
		/// <summary>
		/// For MethodParameter, the set call uses maxResults.Value and is wrapped in a condition
		/// template keyed on maxResults, so the limit applies only when that argument is supplied.
		/// Any other value is inlined: MaxResults 50 fills the set call with "50".
		/// </summary>
		private string GetMaxResults()
		{
			TextTemplate t = TemplateFactory.GetHbmQuery_SetMaxResults();

			switch( MaxResults)
			{
				case CsObjectLoader.MethodParameter:
					t["maxResults"] = "maxResults.Value";
					TextTemplate conditionT = TemplateFactory.GetHbmQuery_SetMaxResults_Condition();
					conditionT["maxResults"] = "maxResults";
					conditionT["setMaxResults"] = t.GetFilledInTemplate();
					return conditionT.GetFilledInTemplate();
				default: // integer
					t["maxResults"] = MaxResults.ToString();
					return t.GetFilledInTemplate();
			}
		}
		/// <summary>
		/// Mirrors GetMaxResults for firstResult: it is conditional on the method argument for
		/// MethodParameter and a literal number otherwise.
		/// </summary>
		private string GetFirstResult()
		{
			TextTemplate t = TemplateFactory.GetHbmQuery_SetFirstResult();

			switch( FirstResult)
			{
				case CsObjectLoader.MethodParameter:
					t["firstResult"] = "firstResult.Value";
					TextTemplate conditionT = TemplateFactory.GetHbmQuery_SetFirstResult_Condition();
					conditionT["firstResult"] = "firstResult";
					conditionT["setFirstResult"] = t.GetFilledInTemplate();
					return conditionT.GetFilledInTemplate();
				default: // integer
					t["firstResult"] = FirstResult.ToString();
					return t.GetFilledInTemplate();
			}
		}
		/// <summary>
		/// Each alias is the class name passed through MakeLCFirst, the same conversion
		/// CsHbmLoader_ParseQueryMethodBody uses for LoadedClassAliases. The aliases are joined
		/// with ", " in loaded-class order.
		/// </summary>
		private string GetSelectedItems()
		{
			List<string> classAliases = new List<string>();
			
			foreach( CsClass loadedClass in LoadedClasses)
			{
				classAliases.Add( loadedClass.Name.MakeLCFirst());
			}				
			
			return string.Join( ", ", classAliases.ToArray());
		}
	}
}
