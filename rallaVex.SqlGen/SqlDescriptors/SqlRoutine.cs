/*
 * Base for stored routines. It holds a name, the body text and parameters keyed by name. Create
 * and drop statements come from dialect templates. Subclasses supply the routine kind, and
 * GetReturn can add a return clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlRoutine : SqlEntity<Schema, SqlSchema>
    {
        /// <summary>
        /// The kind keyword fills the routineType slot in both create and drop.
        /// </summary>
        protected abstract string GetRoutineType(Dialect dialect);

        internal String Body { get; set; }

        /// <summary>
        /// The parent here is the schema itself, so Parent.Name fills the schemaName slot.
        /// </summary>
        internal Dictionary<string, SqlParameter> Parameters { get; set; } 

        internal SqlRoutine(string name, String body, SqlSchema parent)
            : base(name, parent)
        {
            Body = body;
            Parameters = new Dictionary<string, SqlParameter>();
        }

        public void AddParameter(SqlParameter parameter)
        {
            // Checked with ContainsKeyCi before adding. A match throws with both the parameter and
            // routine names.
            if (Parameters.ContainsKeyCi(parameter.Name))
            {
                throw new Exception(string.Format("Parameter name '{0}' already exists in '{1}'", parameter.Name, Name));
            }
            Parameters.Add(parameter.Name, parameter);
        }

        /// <summary>
        /// Empty by default, so routines that do not override it render no returns clause.
        /// </summary>
        protected virtual string GetReturn(Dialect dialect)
        {
            return "";
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetCreateRoutine(dialect);
            template["schemaName"] = Parent.Name;
            template["name"] = Name;
            // Each parameter's create text is joined with ", " in dictionary order. No parameters
            // gives "".
            template["parameters"] = Parameters.Select(p => p.Value.GenerateCreate(dialect)).Join(", ");
            template["body"] = Body;
            template["routineType"] = GetRoutineType(dialect);
            template["returns"] = GetReturn(dialect);

            return template.GetFilledInTemplate(); 
        }

        public override string GenerateDrop(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetDropRoutine(dialect);
            template["schemaName"] = Parent.Name;
            template["name"] = Name;
            template["routineType"] = GetRoutineType(dialect);

            return template.GetFilledInTemplate(); 
        }
    }
}
