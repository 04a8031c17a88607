/*
 * Describes one loader filter as a path through classes. RefClasses runs from the start class to
 * the class that is filtered on. Entry i of RefProperties is a property of RefClasses[i]: the
 * earlier entries are the steps to the next class, and the last entry is the compared property.
 * ConstructHbmQueryElements walks this path and appends joins, plus a query parameter at each
 * leaf, to lists shared by every filter of the loader. Sub-filters continue from the alias where
 * their parent's path ends.
 */
using System.Collections.Generic;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsFilter : CsEntity<ObjectLoader, CsObjectLoader>
    {
        internal bool MultipleValues { get; set; }
        internal bool NullValue { get; set; }
        internal List<CsFilter> SubFilters { get; private set; }
        internal List<CsClass> RefClasses { get; private set; }
        internal List<CsProperty> RefProperties { get; private set; }

        /// <summary>
        /// The last class of the path; an empty RefClasses list makes this indexer throw.
        /// </summary>
        internal CsClass ReferenceClass
        {
            get { return RefClasses[RefClasses.Count - 1]; }
        }
        /// <summary>
        /// The property a leaf filter compares against, taken from the end of RefProperties.
        /// </summary>
        internal CsProperty RefProperty
        {
            get { return RefProperties[RefProperties.Count - 1]; }
        }
        
        /// <summary>
        /// Class names are looked up in the schema's classes, and property i is looked up on class
        /// i, both after upper-casing the first letter, so the source names must match those
        /// generated names.
        /// </summary>
        internal CsFilter(Filter filter, CsFilter parentFilter, CsObjectLoader parent)
            : base(filter.Reference, parent)
        {
            RefClasses = new List<CsClass>();
            foreach (BaseObject obj in filter.BaseObjectChain)
            {
                RefClasses.Add(Parent.Parent.Classes[obj.Name.MakeUCFirst()]);
            }

            RefProperties = new List<CsProperty>();
            for (int i=0; i<filter.RefPropertyNames.Count; i++)
            {
                RefProperties.Add(RefClasses[i].Properties[filter.RefPropertyNames[i].MakeUCFirst()]);
            }

            MultipleValues = filter.MultipleValues;
            NullValue = filter.NullValue;

            SubFilters = new List<CsFilter>();
            foreach (Filter f in filter.SubFilters)
            {
                // Sub-filters belong to the same loader, so their joins and parameters end up in
                // the same shared lists.
                SubFilters.Add(new CsFilter(f, this, parent));
            }
        }

        /// <summary>
        /// Creates an empty filter; AddRefClass, AddRefProperty and AddSubFilter must then build a
        /// path in which RefProperties[i] belongs to RefClasses[i].
        /// </summary>
        internal CsFilter(string name, CsFilter parentFilter, CsObjectLoader parent)
            : base(name, parent)
        {
            RefClasses = new List<CsClass>();
            RefProperties = new List<CsProperty>();
            SubFilters = new List<CsFilter>();
        }

        internal void AddRefClass(CsClass refClass)
        {
            RefClasses.Add(refClass);
        }

        internal void AddRefProperty(CsProperty refProperty)
        {
            RefProperties.Add(refProperty);
        }

        internal void AddSubFilter(CsFilter subFilter)
        {
            SubFilters.Add(subFilter);
        }

        public void ConstructHbmQueryElements(List<CsHbmQueryJoin> queryJoins, List<CsHbmQueryParameter> queryParameters, 
            List<string> usedAliases, string currentAlias, CsMethod queryMethod)
        {
            CsClass currentClass = RefClasses[0];
            // Top-level filters start from the start class name with a lower-case first letter,
            // e.g. "Person" becomes "person"; sub-filters receive their parent's final alias
            // instead.
            if (currentAlias == null)
                currentAlias = currentClass.Name.MakeLCFirst();

            for (int i=1; i<RefClasses.Count; i++)
            {
                CsClass nextClass = RefClasses[i];
                CsProperty joinProperty = RefProperties[i-1];

                // One join is added per step from class i-1 to class i, leaving from the current
                // alias through the property of the earlier class. usedAliases is shared across
                // all filters, so each join's next alias is chosen with the aliases already taken
                // in view.
                CsHbmQueryJoin queryJoin = new CsHbmQueryJoin(currentAlias, usedAliases, joinProperty);
                queryJoins.Add(queryJoin);

                currentClass = nextClass;
                currentAlias = queryJoin.NextAlias;
            }

            if (SubFilters.Count == 0)
            {
                // For example, alias "address" and property "City" give parameter name
                // "addressCity" and the expression "address.City".
                string parameterName = currentAlias + this.RefProperty.Name;
                string propertyExpression = string.Format("{0}.{1}", currentAlias, this.RefProperty.Name);
                queryParameters.Add(new CsHbmQueryParameter(propertyExpression, parameterName, 
                    new CsParameter(parameterName, RefProperty.CsType, queryMethod), 
                    this.MultipleValues, this.NullValue));
            }
            else
            {
                // A filter with children adds no parameter of its own; each child begins its path
                // at the alias this filter's path ended on.
                foreach (CsFilter child in this.SubFilters)
                {
                    child.ConstructHbmQueryElements(queryJoins, queryParameters, usedAliases, currentAlias, queryMethod);
                }
            }
        }
    }
}
