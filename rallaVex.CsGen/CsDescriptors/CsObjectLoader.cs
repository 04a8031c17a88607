/*
 * Turns a loader definition into three generated methods on its first loaded class: a parse-query
 * method, a select method and a count method. The constructor resolves filters, loaded classes,
 * sort properties and paging values against the schema's classes, then calls Init. Init builds the
 * parse method first, because it derives the filter parameters and joins that the other two reuse,
 * and its name is passed to their bodies. Every filter parameter becomes a parameter of all three
 * methods.
 */
using System;
using System.Collections.Generic;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsObjectLoader : CsEntity<Schema, CsSchema>
    {
        /// <summary>
        /// Sentinel for MaxResults and FirstResult meaning the value is passed to the generated
        /// methods as an argument; -1 means no value.
        /// </summary>
        internal const int MethodParameter = -2;

        private List<CsFilter> filters;
        internal List<CsFilter> Filters { get { return filters; } }
        private CsMethod ParseMethod { get; set; }
        private CsMethod SelectMethod { get; set; }
        private CsMethod CountMethod { get; set; }
        private List<CsClass> loadedClasses;
        public List<CsClass> LoadedClasses { 
            get { return loadedClasses; }
            set { loadedClasses = value; }
        }
        private List<CsHbmQueryParameter> FilterParameters { get; set; }
        private List<CsParameter> MethodFilterParameters { get; set; }
        private List<CsSortProperty> sortProperties;
        internal List<CsSortProperty> SortProperties { get { return sortProperties; } }
        public int MaxResults { get; set; }
        public int FirstResult { get; set; }

        internal CsObjectLoader(ObjectLoader objectLoader, CsSchema parent)
            : base(objectLoader, parent)
        {
            InitLists();
            foreach (Filter filter in objectLoader.Filters)
            {
                AddFilter(filter);
            }
            foreach (LoadedObject loadedObject in objectLoader.LoadedObjects)
            {
                BaseObject objectRef = loadedObject.RefBaseObject;
                string className = objectRef.Name.MakeUCFirst();
                AddLoadedClass(Parent.Classes[className]);
            }

            foreach (Sort sort in objectLoader.Sorts)
            {
                // Sort properties are always resolved on the first loaded class, by name with an
                // upper-case first letter.
                CsProperty property = LoadedClasses[0].Properties[sort.RefPropertyName.MakeUCFirst()];
                AddSortProperty(new CsSortProperty(property, sort.SortDirection, this));
            }

            MaxResults = objectLoader.MaxResults;
            FirstResult = objectLoader.FirstResult;

            Init();
        }

        /// <summary>
        /// Builds an empty loader; the caller adds filters, classes and sorts, sets the paging
        /// values, and must call Init itself.
        /// </summary>
        internal CsObjectLoader(string name, CsSchema parent)
            :base(name, parent)
        {
            InitLists();
        }

        private void InitLists()
        {
            filters = new List<CsFilter>();
            loadedClasses = new List<CsClass>();
            sortProperties = new List<CsSortProperty>();
        }


        internal void AddFilter(Filter filter)
        {
            filters.Add(new CsFilter(filter, null, this));
        }

        internal void AddFilter(CsFilter filter)
        {
            filters.Add(filter);
        }

        internal void AddLoadedClass(CsClass loadedClass)
        {
            LoadedClasses.Add(loadedClass);
        }

        internal void AddSortProperty(CsSortProperty sortProperty)
        {
            sortProperties.Add(sortProperty);
        }

        internal void Init()
        {
            // Every generated method is attached to the first loaded class, so a loader without
            // one is rejected.
            if (loadedClasses.Count == 0)
            {
                throw new ApplicationException(string.Format("At least 1 class should be loaded in loader '{0}'", Name));
            }

            CsClass startClass = loadedClasses[0];

            // The parse method must be built first: it fills FilterParameters and
            // MethodFilterParameters and sets ParseMethod, which the select and count builders
            // read.
            InitParseMethod(startClass);
            InitSelectMethod(startClass);
            InitCountMethod(startClass);
        }

        private void InitSelectMethod(CsClass startClass)
        {
            // A fixed MaxResults of 1 returns one object; any other value, including -1 and
            // MethodParameter, returns an IList.
            CsType returnType = MaxResults == 1 ? new CsType(startClass) : new CsType(startClass, CsCollectionType.IList);
            SelectMethod = new CsMethod(Name, CsVisibility._public, CsPolymorph.@_, true, returnType, startClass);
            if (sortProperties.Count > 0)
            {
                // The parameters come in this order: sorts, maxResults, firstResult, and then the
                // filter parameters added below.
                SelectMethod.AddParameter(new CsParameter("sorts", new CsType("Sort", CsCollectionType.IList), SelectMethod));
            }
            if (MaxResults == MethodParameter)
            {
                SelectMethod.AddParameter(new CsParameter("maxResults", new CsType(CsBasicType.Int32, false), SelectMethod));
            }
            if (FirstResult == MethodParameter)
            {
                SelectMethod.AddParameter(new CsParameter("firstResult", new CsType(CsBasicType.Int32, false), SelectMethod));
            }
            // The body receives the plain start-class type rather than returnType; it chooses the
            // single or list return from MaxResults itself.
            CsHbmLoader_SelectMethodBody body = new CsHbmLoader_SelectMethodBody(this.LoadedClasses, new CsType(startClass), this.ParseMethod.Name, FilterParameters, sortProperties);
            body.MaxResults = this.MaxResults;
            body.FirstResult = this.FirstResult;
            foreach (CsParameter param in MethodFilterParameters)
            {
                SelectMethod.AddParameter(param);
            }
            SelectMethod.Body = body;
            startClass.AddMethod(SelectMethod);
        }

        private void InitCountMethod(CsClass startClass)
        {
            // Returns Int64 and takes no sorts parameter, though the sort properties are still
            // handed to its body.
            CountMethod = new CsMethod(Name + "_Count", CsVisibility._public, CsPolymorph.@_, true, new CsType(CsBasicType.Int64, true), startClass);
            if (MaxResults == MethodParameter)
            {
                CountMethod.AddParameter(new CsParameter("maxResults", new CsType(CsBasicType.Int32, false), CountMethod));
            }
            if (FirstResult == MethodParameter)
            {
                CountMethod.AddParameter(new CsParameter("firstResult", new CsType(CsBasicType.Int32, false), CountMethod));
            }
            CsHbmLoader_CountMethodBody body = new CsHbmLoader_CountMethodBody(this.LoadedClasses, this.ParseMethod.Name, this.FilterParameters, this.SortProperties);
            body.MaxResults = this.MaxResults;
            body.FirstResult = this.FirstResult;
            foreach (CsParameter param in MethodFilterParameters)
            {
                CountMethod.AddParameter(param);
            }
            CountMethod.Body = body;
            startClass.AddMethod(CountMethod);
        }

        private void InitParseMethod(CsClass startClass)
        {
            ParseMethod = new CsMethod(Name + "_ParseQuery", CsVisibility._public, CsPolymorph.@_, true, new CsType("IQuery"), startClass);

            List<CsHbmQueryJoin> queryJoins = new List<CsHbmQueryJoin>();
            // Reset on each call and filled by the filters; the select and count bodies are given
            // this same list.
            FilterParameters = new List<CsHbmQueryParameter>();

            // Shared by all top-level filters, so each join sees the aliases taken by earlier
            // filters; each filter starts from a null alias, which gives it its own start-class
            // alias.
            List<string> usedAliases = new List<string>();
            foreach (CsFilter filter in filters)
            {
                filter.ConstructHbmQueryElements(queryJoins, FilterParameters, usedAliases, null, ParseMethod);
            }
            
            MethodFilterParameters = new List<CsParameter>();
            foreach (CsHbmQueryParameter queryParameter in FilterParameters)
            {
                CsParameter parameter = queryParameter.CsParameter;
                // The method parameter's type starts from a clone of the property type and is then
                // adjusted. For example, a MultipleValues filter on an Int32 property gives an
                // IList parameter, and NullValue makes it not required.
                CsType parameterType = parameter.CsType.GetClone();
                if (queryParameter.MultipleValues)
                {
                    parameterType.CollectionType = CsCollectionType.IList;
                }
                parameterType.Required = !queryParameter.NullValue;
                CsParameter methodParameter = new CsParameter(parameter.Name, parameterType, parameter.Parent); //el parent debe ser el mismo que el de la propiedad.
                this.MethodFilterParameters.Add(methodParameter);
            }

            // The first parameter of the parse method is a required string named select.
            ParseMethod.AddParameter(new CsParameter("select", new CsType(CsBasicType.String, true), ParseMethod));

            if (sortProperties.Count > 0)
            {
                ParseMethod.AddParameter(new CsParameter("sorts", new CsType("Sort", CsCollectionType.IList), ParseMethod));
                // Declares an inner enum named Sort on the start class, which the sorts
                // parameter's type names. It has one value per sort, numbered from 0, made from
                // the property name, an underscore and the upper-cased direction text.
                CsInnerEnum sortEnum = new CsInnerEnum("Sort", startClass);
                int sortPosition = 0;
                foreach (CsSortProperty sortProperty in sortProperties)
                {
                    sortEnum.AddValue(new CsInnerEnumValue(sortProperty.Property.Name + "_" + sortProperty.Direction.ToString().ToUpper(), sortPosition++, sortEnum));
                }
                startClass.AddInnerEnum(sortEnum);
            }

            foreach (CsParameter param in MethodFilterParameters)
            {
                this.ParseMethod.AddParameter(param);
            }

            // The parse body receives the joins collected from every filter, along with the filter
            // parameters and the sorts.
            CsHbmLoader_ParseQueryMethodBody body = new CsHbmLoader_ParseQueryMethodBody(this.LoadedClasses, new CsType("IQuery"), startClass, FilterParameters, queryJoins, sortProperties);
            ParseMethod.Body = body;

            startClass.AddMethod(ParseMethod);
        }
    }
}
