/*
 * Describes a generated lookup class: Init adds public virtual string properties named code and
 * description, then builds a loader that filters on code and returns at most one object. The two
 * fields stay null until Init runs.
 */
using rallaVex.CoreGen.Generation.XMLSchema;


namespace rallaVex.CsGen.CsDescriptors
{
    public class CsLookupClass : CsClass
    {
        /// <summary>
        /// Kept in a field so the byCode filter can refer to the same property object that was
        /// added to the class.
        /// </summary>
        private CsProperty codeProperty;
        private CsProperty descriptionProperty;

        #region Class's constructors

        /// <summary>
        /// Create a CsLookupClass via a LookupTypeObject
        /// </summary>
        /// <param name="lookupTypeObject"></param>
        /// <param name="parent"></param>
        internal CsLookupClass(LookupTypeObject lookupTypeObject, CsSchema parent) : base(lookupTypeObject, parent, null) { }

        #endregion
        // ------------------

        #region Initialization from Master Class
        internal override void Init()
        {
            codeProperty = new CsStringProperty
                ("code", true, CsVisibility._public, false, CsPolymorph._virtual, this);
            AddProperty(codeProperty);

            descriptionProperty = new CsStringProperty
                ("description", false, CsVisibility._public, false, CsPolymorph._virtual, this);
            AddProperty(descriptionProperty);

            #region Code loader
            CsObjectLoader csLoader;
            CsFilter csFilter;

            // byCode loader
            csLoader = new CsObjectLoader("load" + Name + "ByCode", Parent);
            // The loader belongs to the parent schema and loads this class; for a class named
            // Color its name is loadColorByCode.
            csLoader.AddLoadedClass(this);

            csFilter = new CsFilter("code", null, csLoader);
            csFilter.AddRefClass(this);
            csFilter.AddRefProperty(codeProperty);
            // The filter takes one code value and does not accept null.
            csFilter.MultipleValues = false;
            csFilter.NullValue = false;
            csLoader.AddFilter(csFilter);

            // only one result
            csLoader.MaxResults = 1;

            // Called last, after the filter is added and MaxResults is set.
            csLoader.Init();

            #endregion
        }

        #endregion
    }
}
