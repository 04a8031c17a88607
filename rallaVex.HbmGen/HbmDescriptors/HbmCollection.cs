/*
 * Describes one collection mapping of a class and renders it through the collection template. The
 * owning class's Generate calls Generate on each collection, which fills the template from the
 * stored settings. The element object, one-to-many or many-to-many, renders its own part, which
 * goes into the element slot. The schema name is read from the owning class's parent schema.
 */
using System;
using System.Text;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmCollection : HbmEntity<BaseObject, HbmClass>, IHbmGenerator
	{
		private string auxTableName;
		private string leftFkColumnName;
		
		private HbmCollectionType collectionType;
		private HbmCollectionElement element;
		
		private HbmCascade cascade;
		
		private string propertyName;
		
		private bool lazy;
		private bool inverse;

		public string AuxTableName
		{
			get { return auxTableName; }
			set { auxTableName = value; }
		}

		public string LeftFkColumnName
		{
			get { return leftFkColumnName; }
			set { leftFkColumnName = value; }
		}

		internal HbmCollectionType CollectionType
		{
			get { return collectionType; }
			set { collectionType = value; }
		}
		
		internal HbmCollectionElement Element
		{
			get { return element; }
			set { element = value; }
		}
		
		internal HbmCascade Cascade
		{
			get { return cascade; }
			set { cascade = value; }
		}
		
		internal string PropertyName
		{
			get { return propertyName; }
			set { propertyName = value; }
		}

		internal bool Lazy
		{
			get { return lazy; }
			set { lazy = value; }
		}
		
		internal bool Inverse
		{
			get { return inverse; }
			set { inverse = value; }
		}

		/// <summary>
		/// Only stores the values. Generate calls element.Generate and SqlSafeObject on both names,
		/// so those must be set by then.
		/// </summary>
		internal HbmCollection(string name, string propertyName, bool lazy, HbmCascade cascade, bool inverse, HbmCollectionType collectionType,
		                       HbmCollectionElement element, string leftFkColumnName, string auxTableName, HbmClass parent) : base(name, parent)
		{
			this.propertyName = propertyName;
			this.lazy = lazy;
			this.cascade = cascade;
			this.inverse = inverse;
			this.collectionType = collectionType;
			this.element = element;
			
			this.leftFkColumnName = leftFkColumnName;
			this.auxTableName = auxTableName;
		}
		
		internal string GetIndex()
		{
			return ""; // no list or array support for now.
		}
		
		/// <summary>
		/// Renders the element into its own builder so its text can fill the element slot instead
		/// of going straight into the caller's output.
		/// </summary>
		internal string GetElement(Dialect sqlDialect)
		{
			StringBuilder builder = new StringBuilder();
			element.Generate(builder, sqlDialect);

			return builder.ToString();
		}
		
		public void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetCollection();
			template["collectionType"] = collectionType.ToString();
			template["propertyName"] = propertyName;
			// Table and key column names pass through SqlSafeObject, as does the element's right key
			// column.
			template["auxTableName"] = auxTableName.SqlSafeObject();
			template["schemaName"] = Parent.Parent.GetSchemaName();
			// bool.ToString gives "True" or "False", which is lowered to "true" or "false";
			// inverse is handled the same way.
			template["lazy"] = lazy.ToString().ToLower();
			template["inverse"] = inverse.ToString().ToLower();
			// The cascade enum's string from GetEnumString is passed through MakeLCFirst.
			template["cascade"] = cascade.GetEnumString().MakeLCFirst();
			template["fkColumnName"] = leftFkColumnName.SqlSafeObject();
			template["index"] = GetIndex();
			template["element"] = GetElement(sqlDialect);
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
