/*
 * Loads the named type from an assembly file with Activator.CreateInstanceFrom and its
 * parameterless constructor, then unwraps the handle and casts it to T.
 */
using System;

namespace Utils.Assemblies
{
    public class AssemblyHelper
    {
        public static T InstantiateType<T>(string assemblyPath, string typeName)
        {
            System.Runtime.Remoting.ObjectHandle handle = Activator.CreateInstanceFrom(assemblyPath, typeName);
            if (handle == null)
                throw new Exception(string.Format("could not create object handle from '{0}'", assemblyPath));
            return (T)handle.Unwrap();
        }
    }
}
