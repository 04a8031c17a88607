/*
 * Emits the body of a generated parse-query method. The method fills one template with four
 * pieces: the from/join clause, an optional sort clause, code that binds each filter parameter,
 * and code that adds each filter condition, null-checked where the parameter may be null. Init
 * fixes the loaded classes and computes one alias per class. The first loaded class is the root of
 * the from clause, and ExtraJoins chain further aliases from it. Each filter parameter is visited
 * twice, first by GetSetParameters and then by GetCheckParametersNull, and both walk the list in
 * the same order.
 */
using System.Collections.Generic;
using System.Text;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsHbmLoader_ParseQueryMethodBody : CsMethodBody
	{
		private List<CsClass> loadedClasses;

		public List<CsClass> LoadedClasses
		{
			get { return loadedClasses; }
			set { loadedClasses = value; }
		}

		/// <summary>
		/// Holds one alias per loaded class, in the same order, computed once in Init; assigning
		/// LoadedClasses afterwards does not update it.
		/// </summary>
		public List<string> LoadedClassAliases { get; set; }

		/// <summary>
		/// Has no setter, so the sort list is fixed by the constructor.
		/// </summary>
		private List<CsSortProperty> sortProperties;
		internal List<CsSortProperty> SortProperties
		{
			get{ return sortProperties; }
		}
		private CsClass startClass;

		public CsClass StartClass
		{
			get { return startClass; }
			set { startClass = value; }
		}

		private List<CsHbmQueryParameter> filterParameters;

		internal List<CsHbmQueryParameter> FilterParameters
		{
			get { return filterParameters; }
			set { filterParameters = value; }
		}

		private List<CsHbmQueryJoin> extraJoins;

		internal List<CsHbmQueryJoin> ExtraJoins
		{
			get { return extraJoins; }
			set { extraJoins = value; }
		}

		private CsType returnType;

		internal CsType ReturnType
		{
			get { return returnType; }
			set { returnType = value; }
		}

		internal int MaxResults {get;set;}
		internal int FirstResult {get;set;}

		internal CsHbmLoader_ParseQueryMethodBody(List<CsClass> loadedClasses, CsType returnType, CsClass startClass,
		                                          List<CsHbmQueryParameter> filterParameters, List<CsHbmQueryJoin> extraJoins, 
		                                          List<CsSortProperty> sortProperties)
		{
			Init(loadedClasses, returnType, startClass, filterParameters, extraJoins, sortProperties);
		}
		private void Init( List<CsClass> loadedClasses, CsType returnType, CsClass startClass, 
		                  List<CsHbmQueryParameter> filterParameters, List<CsHbmQueryJoin> extraJoins, 
		                  List<CsSortProperty> sortProperties)
		{
			this.loadedClasses = loadedClasses;
			this.startClass = startClass;
			this.filterParameters = filterParameters;
			this.returnType = returnType;
			this.extraJoins = extraJoins;
			this.sortProperties = sortProperties;

			// GetQueryFromJoins indexes into this list, so it must be filled before Generate runs.
			LoadedClassAliases = new List<string>();
			
			foreach( CsClass loadedClass in loadedClasses)
			{
				LoadedClassAliases.Add( loadedClass.Name.MakeLCFirst());
			}				
		}
		public override void Generate( StringBuilder builder)
		{
			TextTemplate t = TemplateFactory.GetHbmQuery_ParseQuery();
			t["queryFromJoins"] = GetQueryFromJoins();
			t["querySort"] = GetQuerySort();
			t["setParameters"] = GetSetParameters();
			t["checkParameters"] = GetCheckParametersNull();
			
			builder.Append(t.GetFilledInTemplate());
		}
		/// <summary>
		/// Needs at least one loaded class, because index 0 of an empty list throws. For class
		/// Order with alias x and a join from x through Lines to y, the result is " from Order x
		/// join x.Lines y ".
		/// </summary>
		private string GetQueryFromJoins()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(" from ");
			builder.Append(loadedClasses[0].Name);
			builder.Append(" ");
			builder.Append(LoadedClassAliases[0]);

			if( extraJoins.Count > 0)
			{
				foreach( CsHbmQueryJoin join in extraJoins)
				{
					builder.Append(string.Format(" join {0}.{1} {2} ", join.PreviousAlias, join.PropertyName, join.NextAlias));
				}
			}

			return builder.ToString();
		}
		/// <summary>
		/// The sort template is filled with no values. Only whether any sort property exists is
		/// decided here; the properties themselves are not written out.
		/// </summary>
		private string GetQuerySort()
		{
			if( sortProperties.Count > 0 )
				return TemplateFactory.GetHbmQuery_Sort().GetFilledInTemplate();
			else
				return "";
		}
		/// <summary>
		/// A basic-typed parameter that is not NullValue gets the plain or list set-value template.
		/// Every other parameter (a class reference, a custom type, or one marked NullValue) goes
		/// through the null-aware template. The three templates are reused across iterations, and
		/// every key is overwritten before each fill.
		/// </summary>
		private string GetSetParameters()
		{
			TextTemplate setParameterValueTemplate = TemplateFactory.GetHbmQuery_SetParameterValue();
			TextTemplate setParameterValueListTemplate = TemplateFactory.GetHbmQuery_SetParameterValue_List();
			TextTemplate setParameterValueNullTemplate = TemplateFactory.GetHbmQuery_SetParameterValueNull();

			StringBuilder builder = new StringBuilder();
			foreach( CsHbmQueryParameter param in filterParameters)
			{
				string parameterType;
				// Multi-valued parameters are bound with "ParameterList" in place of a type name.
				// Single values use the C# type string without the "?" marker, since false is
				// passed.
				if( param.MultipleValues)
					parameterType = "ParameterList";
				else
					parameterType = param.CsParameter.CsType.GetCsTypeString(false);

				if (param.CsParameter.CsType.TypeType == TypeType.Basic && !param.NullValue)
				{
					TextTemplate t;
					if (param.MultipleValues )
						t = setParameterValueListTemplate;
					else
						t = setParameterValueTemplate;
					
					t["hbmParameterName"] = param.HbmParameterName;
					t["csParameterName"] = param.CsParameter.Name;
					t["parameterType"] = parameterType;
					
					builder.Append(t.GetFilledInTemplate());
					continue;
				}
				// Reached by non-basic types and by any parameter flagged NullValue.
				setParameterValueNullTemplate["hbmParameterName"] = param.HbmParameterName;
				setParameterValueNullTemplate["csParameterName"] = param.CsParameter.Name;
				
				// Only nullable value types are unwrapped; String, the one reference type among the
				// basic types, is passed as it is.
				setParameterValueNullTemplate["primitiveValue"] = param.CsParameter.CsType.TypeType == TypeType.Basic && param.NullValue
					&& param.CsParameter.CsType.BasicType != CsBasicType.String ? ".Value" : "";

				
				setParameterValueNullTemplate["parameterType"] = parameterType;
				builder.Append(setParameterValueNullTemplate.GetFilledInTemplate());				
				continue;
			}
			return builder.ToString();
		}
		/// <summary>
		/// A NullValue parameter wraps its condition in the null-check template, keyed by HbmName,
		/// so the condition is added only when a value is given. Otherwise the list or plain
		/// template adds the condition unconditionally. NullValue wins over MultipleValues when
		/// both are set.
		/// </summary>
		private string GetCheckParametersNull()
		{
			TextTemplate checkParameterNullTemplate = TemplateFactory.GetHbmQuery_CheckParameterNull();
			TextTemplate setParameterQueryTemplate = TemplateFactory.GetHbmQuery_SetParameterQuery();
			TextTemplate setParameterQueryListTemplate = TemplateFactory.GetHbmQuery_SetParameterQuery_List();

			StringBuilder builder = new StringBuilder();
			foreach( CsHbmQueryParameter param in filterParameters)
			{
				StringBuilder paramStringBuilder = new StringBuilder();
				// Each condition is rendered into its own builder so that its text can be placed
				// inside a template instead of being appended straight to the output.
				param.Generate(paramStringBuilder);

				string queryNotNullString = paramStringBuilder.ToString();

				if( param.NullValue)
				{
					checkParameterNullTemplate["csParameterName"] = param.CsParameter.Name;
					checkParameterNullTemplate["hbmParameterName"] = param.HbmName;
					checkParameterNullTemplate["queryParameterNotNullString"] = queryNotNullString;
					
					builder.Append(checkParameterNullTemplate.GetFilledInTemplate());
				}
				else if ( param.MultipleValues)
				{
					setParameterQueryListTemplate["queryParameterNotNullString"] = queryNotNullString;
					setParameterQueryListTemplate["csParameterName"] = param.CsParameter.Name;
					builder.Append(setParameterQueryListTemplate.GetFilledInTemplate());
				}
				else
				{
					setParameterQueryTemplate["queryParameterNotNullString"] = queryNotNullString;
					builder.Append(setParameterQueryTemplate.GetFilledInTemplate());
				}
			}
			return builder.ToString();
		}
	}
}
