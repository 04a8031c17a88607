/*
 * Renders a many-to-one reference as a property whose type is built from a class name, always with
 * GeneratedType.Insert. It adds unique, foreign-key column and cascade slots to the base ones.
 */
using System;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.SqlGen;
using rallaVex.CsGen.CsDescriptors;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmManyOneProperty : HbmProperty
	{
		public bool Unique { get; set; }
		
		public string FkColumnName { get; set; }
		
		internal HbmCascade Cascade { get; set; }
		
		internal HbmManyOneProperty(string name, string typeName, string fkColumnName, bool unique, HbmCascade cascade, HbmClass parent) : base(name, new CsType(typeName), parent, GeneratedType.Insert)
		{
			Unique = unique;
			FkColumnName = fkColumnName;
			Cascade = cascade;
		}
		
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetManyOne();
			FillBase(template);
			// Lowered bool text, "true" or "false".
			template["unique"] = Unique.ToString().ToLower();
			// Written after FillBase, which had put the property name in columnName, so the
			// foreign-key column is the last value written there.
			template["columnName"] = FkColumnName;
			template["cascade"] = Cascade.GetEnumString().MakeLCFirst();
			
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
