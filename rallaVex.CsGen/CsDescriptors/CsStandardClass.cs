/*
 * Describes an ordinary generated C# class that may have a base class. When Init runs, it copies
 * every property of its schema object into the class.
 */
using System;
using rallaVex.CoreGen.Generation;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsStandardClass : CsClass
    {
        internal CsStandardClass(StandardObject standardObject, CsSchema parent, CsClass baseClass)
            : base(standardObject, parent, baseClass)
        { }

        internal CsStandardClass(String name, CsSchema parent, CsClass baseClass)
            : base(name, parent, baseClass)
        {}

        internal CsStandardClass(String name, CsSchema parent)
            : base (name, parent, null)
        {}

        internal override void Init()
        {
            // With no BaseObject there is nothing to copy. Otherwise BaseObject is cast to
            // StandardObject, and each of its properties becomes a public C# property through the
            // factory.
            if (BaseObject != null)
                foreach (Property p in ((StandardObject)BaseObject).Properties.Values)
                    this.AddProperty(CsEntityFactory.GetCsProperty(p, CsVisibility._public, false, this));
        }
    }
}
