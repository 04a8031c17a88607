/*
 * Produces the C# body of a loader's generated select method by filling a select-query template.
 * The constructor stores the loaded classes, the element type, the parse-query method's name, the
 * filter parameters and the sort properties. The caller sets MaxResults and FirstResult
 * afterwards, and they must be in place before Generate runs. Generate fills in the distinct
 * select list, a list of extra argument names and optional paging fragments, then appends the
 * filled template to the builder. For each paging value, -1 leaves its fragment out,
 * CsObjectLoader.MethodParameter turns it into a condition on a method argument, and any other
 * value is written as a literal.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Utils.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CS.Templates;
using System.Linq;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsHbmLoader_SelectMethodBody : CsMethodBody
    {
        internal CsHbmLoader_SelectMethodBody(List<CsClass> loadedClasses, CsType returnType, string parseMethodName, List<CsHbmQueryParameter> filterParameters, List<CsSortProperty> sortProperties)
        {
            Init(loadedClasses, returnType, parseMethodName, filterParameters, sortProperties);
        }

        private List<CsClass> LoadedClasses
        {
            get;
            set;
        }

        private string ParseMethodName
        {
            get;
            set;
        }

        private CsType ReturnType
        {
            get;
            set;
        }

        /// <summary>
        /// -1 means no limit, CsObjectLoader.MethodParameter means the limit comes from the
        /// generated maxResults argument, and 1 also switches the return fragment to a single
        /// value.
        /// </summary>
        internal int MaxResults
        {
            get;
            set;
        }

        /// <summary>
        /// Uses the same encoding as MaxResults: -1 means unset, CsObjectLoader.MethodParameter
        /// means a method argument, and anything else is a literal.
        /// </summary>
        internal int FirstResult
        {
            get;
            set;
        }

        private List<CsHbmQueryParameter> FilterParameters
        {
            get;
            set;
        }

        private List<CsSortProperty> SortProperties
        {
            get;
            set;
        }

        private void Init(List<CsClass> loadedClasses, CsType returnType, string parseMethodName, List<CsHbmQueryParameter> filterParameters, List<CsSortProperty> sortProperties)
        {
            this.LoadedClasses = loadedClasses;
            this.ReturnType = returnType;
            this.FilterParameters = filterParameters;
            this.SortProperties = sortProperties;
            this.ParseMethodName = parseMethodName;
        }

        public override void Generate(StringBuilder builder)
        {
            TextTemplate template = TemplateFactory.GetHbmQuery_Select();
            template["type"] = this.ReturnType.GetCsTypeString(false);
            template["parseMethodName"] = this.ParseMethodName;
            template["selectedItems"] = this.GetSelectedItems();
            template["extraParameters"] = this.GetExtraParameters();
            this.SetMaxResults(template);
            this.SetFirstResult(template);
            builder.Append(template.GetFilledInTemplate());
        }

        private string GetExtraParameters()
        {
            List<string> elements = new List<string>();
            // The leading empty entry makes the joined text start with a separator. With sorts and
            // one filter parameter "addressCity" the result is ", sorts, addressCity", and with
            // neither it is empty. Sorts come before filters, matching the order of the parse
            // method's parameters after its select parameter.
            elements.Add("");
            if(this.SortProperties.Count > 0)
                elements.Add("sorts");
            foreach (CsHbmQueryParameter param in FilterParameters)
            {
                elements.Add(param.CsParameter.Name);
            }
            return elements.Join(", ");
        }

        private void SetMaxResults(TextTemplate queryTemplate)
        {
            // The maxResults fragment is set only when a limit exists; at -1 it is left unset.
            if (this.MaxResults != -1)
                queryTemplate["maxResults"] = this.GetMaxResults();

            // Only a fixed limit of 1 selects the single-value return; -1, MethodParameter and
            // every other limit return a list. This matches the return type that CsObjectLoader
            // gives the select method.
            if (this.MaxResults == 1)
                queryTemplate["return"] = TemplateFactory.GetHbmQuery_ReturnSingleValue().GetFilledInTemplate();
            else
                queryTemplate["return"] = TemplateFactory.GetHbmQuery_ReturnList().GetFilledInTemplate();

        }

        private void SetFirstResult(TextTemplate queryTemplate)
        {
            if (this.FirstResult != -1)
                queryTemplate["firstResult"] = this.GetFirstResult();
        }

        private string GetMaxResults()
        {
            TextTemplate setMaxResultsTemplate = TemplateFactory.GetHbmQuery_SetMaxResults();

            // With the argument sentinel, the set call reads maxResults.Value and is wrapped in a
            // condition template keyed on the maxResults argument.
            if (MaxResults == CsObjectLoader.MethodParameter)
            {
                setMaxResultsTemplate["maxResults"] = "maxResults.Value";
                TextTemplate conditionTemplate = TemplateFactory.GetHbmQuery_SetMaxResults_Condition();
                conditionTemplate["maxResults"] = "maxResults";
                conditionTemplate["setMaxResults"] = setMaxResultsTemplate.GetFilledInTemplate();
                return conditionTemplate.GetFilledInTemplate();
            }

            // Otherwise the number is written literally, e.g. MaxResults 50 yields "50".
            setMaxResultsTemplate["maxResults"] = MaxResults.ToString();
            return setMaxResultsTemplate.GetFilledInTemplate();
            
        }

        private string GetFirstResult()
        {
            TextTemplate setFirstResultTemplate = TemplateFactory.GetHbmQuery_SetFirstResult();

            // Mirrors GetMaxResults: the sentinel yields a condition on the firstResult argument
            // reading firstResult.Value, and other values are written literally.
            if (FirstResult == CsObjectLoader.MethodParameter)
            {
                setFirstResultTemplate["firstResult"] = "firstResult.Value";
                TextTemplate conditionTemplate = TemplateFactory.GetHbmQuery_SetFirstResult_Condition();
                conditionTemplate["firstResult"] = "firstResult";
                conditionTemplate["setFirstResult"] = setFirstResultTemplate.GetFilledInTemplate();
                return conditionTemplate.GetFilledInTemplate();
            }

            setFirstResultTemplate["firstResult"] = FirstResult.ToString();
            return setFirstResultTemplate.GetFilledInTemplate();

        }

        private string GetSelectedItems()
        {
            List<string> selectedItems = new List<string>();
            // Each alias is the class name with a lower-case first letter, the same rule CsFilter
            // uses for its starting alias, e.g. "Person" becomes "person".
            foreach (CsClass loadedClass in LoadedClasses)
            {
                selectedItems.Add(loadedClass.Name.MakeLCFirst());
            }
            // One "distinct" covers all loaded class aliases; for example, "distinct person,
            // address".
            return "distinct " + String.Join(", ", selectedItems.ToArray());
        }
    }
}
