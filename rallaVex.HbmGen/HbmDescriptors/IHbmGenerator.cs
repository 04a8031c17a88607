/*
 * Shared generation entry point: in the code here, container levels pass a null builder down and
 * write files, while property fragments append text to the builder given.
 */
using System.Text;
using rallaVex.SqlGen;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal interface IHbmGenerator
	{
		void Generate(StringBuilder builder, Dialect sqlDialect);
	}
}
