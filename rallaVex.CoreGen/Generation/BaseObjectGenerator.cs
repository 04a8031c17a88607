/*
 * Abstract named generator holding per-property generators keyed by string. The dictionary stays
 * null until it is assigned.
 */
using System.Collections.Generic;

namespace rallaVex.CoreGen.Generation
{
    public abstract class BaseObjectGenerator : NamedObjectGenerator
    {
        private Dictionary<string, BasePropertyGenerator> propertyGenerators;

        public Dictionary<string, BasePropertyGenerator> PropertyGenerators
        {
            get { return propertyGenerators; }
            set { propertyGenerators = value; }
        }
    }
}
