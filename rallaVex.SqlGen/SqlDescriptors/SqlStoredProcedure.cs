/*
 * A routine whose kind is "PROCEDURE" for every dialect, with no return clause. Its create and
 * drop output therefore comes entirely from SqlRoutine.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;


namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlStoredProcedure : SqlRoutine
    {
        public SqlStoredProcedure(string name, String body, SqlSchema parent)  : base(name, body, parent)
        {  }

        protected override string GetRoutineType(Dialect dialect)
        {
            return "PROCEDURE";
        }
    }
}
