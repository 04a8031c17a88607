/*
 * Describes a C# type used in generated code. It is one of three kinds: a basic system type, a
 * reference to a generated class, or a custom type name, optionally wrapped as IList. Every
 * constructor goes through Init, setting one of BasicType, RefClass or CustomType together with
 * the matching TypeType, which decides how the type string is built. Required affects the string
 * only for basic types, where it decides whether the nullable form gets "?". MakeRequired and
 * ListVersion change a clone, so the instance they are called on stays as it was.
 */
using System;
using System.Collections;
using XMLSchema = rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsType
	{
		/// <summary>
		/// Null unless TypeType is Basic.
		/// </summary>
		public CsBasicType? BasicType { get; private set;}

		public CsCollectionType CollectionType{get;set;}
		public TypeType TypeType { get; private set; }

		public CsClass RefClass { get; private set; }
		/// <summary>
		/// Class-reference and custom constructors set this to false, except the custom constructor
		/// that takes an explicit required flag.
		/// </summary>
		public bool Required { get; set; }

		public string CustomType { get; private set; }

		public CsType( CsBasicType csBasicType, CsCollectionType collectionType, bool required)
		{
			Init(csBasicType, null, null, collectionType, required, TypeType.Basic);
		}
		public CsType( CsBasicType csBasicType, bool required)
		{
			Init(csBasicType, null, null, CsCollectionType.None, required, TypeType.Basic);
		}
		public CsType( CsClass refClass, CsCollectionType collectionType)
		{
			Init(null, refClass, null, collectionType, false, TypeType.RefClass);
		}
		public CsType( CsClass refClass)
		{
			Init(null, refClass, null, CsCollectionType.None, false, TypeType.RefClass);
		}
		public CsType( string customType, CsCollectionType collectionType)
		{
			Init(null, null, customType, collectionType, false, TypeType.Custom);
		}
		public CsType( string customType)
		{
			Init(null, null, customType, CsCollectionType.None, false, TypeType.Custom);
		}
		public CsType( string customType, bool required)
		{
			Init(null, null, customType, CsCollectionType.None, required, TypeType.Custom);
		}
		/// <summary>
		/// Used by GetClone, which then fills every field through Init.
		/// </summary>
		private CsType()
		{
		}
		private void Init( CsBasicType? csBasicType, CsClass refClass, string customType, CsCollectionType collectionType, bool required, TypeType typeType)
		{
			this.BasicType = csBasicType;
			this.Required = required;
			this.TypeType = typeType;
			this.CollectionType = collectionType;
			this.RefClass = refClass;
			this.CustomType = customType;
		}
		/// <summary>
		/// Copies the field values; the clone and the original refer to the same RefClass object.
		/// </summary>
		internal CsType GetClone()
		{
			CsType csType = new CsType();

			csType.Init( BasicType, RefClass, CustomType, CollectionType, Required, TypeType);

			return csType;
		}
		/// <summary>
		/// For example, a non-required Int32 in an IList with nullable true gives
		/// "IList&lt;Int32?&gt;"; any collection type other than None or IList throws.
		/// </summary>
		public string GetCsTypeString( bool nullable)
		{
			string simpleType = GetSimpleTypeString(nullable);
			switch( CollectionType)
			{
				case CsCollectionType.None:
					return simpleType;
				case CsCollectionType.IList:
					return string.Format("IList<{0}>", simpleType);
				default:
					throw new System.ApplicationException( string.Format("unknown collection type '{0}'", CollectionType.ToString()));
			}
		}
		public string GetSimpleTypeString( bool nullable)
		{
			string result;

			switch( TypeType)
			{
				case TypeType.Basic:
					result = GetBasicTypeString( nullable);
					break;
				case TypeType.RefClass:
					result = GetRefClassTypeString();
					break;
				case TypeType.Custom:
					result = CustomType;
					break;
				default:
					throw new System.ApplicationException( string.Format("unknown type type '{0}'", TypeType.ToString()));
			}

			return result;
		}
		/// <summary>
		/// Looks up the type by name in the System namespace, so every CsBasicType name used with
		/// nullable true and Required false must name a System type. A non-required Decimal gives
		/// "Decimal?". String stays "String" because it is not a value type.
		/// </summary>
		internal virtual string GetBasicTypeString(bool nullable)
		{
			string basicTypeString = BasicType.ToString();
			Type sysBasicType = Type.GetType("System."+basicTypeString);

			if (nullable && !Required && sysBasicType.IsValueType)
			{
				return basicTypeString+"?";
			}

			return basicTypeString;
		}
		private string GetRefClassTypeString()
		{
			return RefClass.Name;
		}
		/// <summary>
		/// Maps schema integer sizes: Tiny to Byte, Small to Int16, Default to Int32, and Big to
		/// Int64.
		/// </summary>
		public static CsType GetCsType( XMLSchema.IntegerType integerType, bool required)
		{
			CsBasicType csBasicType;
			switch( integerType)
			{
				case XMLSchema.IntegerType.Tiny:
					csBasicType = CsBasicType.Byte;
					break;
				case XMLSchema.IntegerType.Small:
					csBasicType = CsBasicType.Int16;
					break;
				case XMLSchema.IntegerType.Default:
					csBasicType = CsBasicType.Int32;
					break;
				case XMLSchema.IntegerType.Big:
					csBasicType = CsBasicType.Int64;
					break;
				default:
					throw new System.ApplicationException( string.Format("unknown integer type '{0}'", integerType.ToString()));
			}
			return new CsType(csBasicType, required);
		}
		/// <summary>
		/// Maps Single to Single and Double to Double; other values throw.
		/// </summary>
		public static CsType GetCsType( XMLSchema.FloatType floatType, bool required)
		{
			CsBasicType csBasicType;
			switch( floatType)
			{
				case XMLSchema.FloatType.Single:
					csBasicType = CsBasicType.Single;
					break;
				case XMLSchema.FloatType.Double:
					csBasicType = CsBasicType.Double;
					break;
				default:
					throw new System.ApplicationException( string.Format("unknown float type '{0}'", floatType.ToString()));
			}
			return new CsType(csBasicType, required);
		}
		internal CsType MakeRequired( bool required)
		{
			CsType t = GetClone();
			t.Required = required;
			return t;
		}

		/// <summary>
		/// Each read builds a fresh clone, so repeated reads return distinct objects.
		/// </summary>
		internal CsType ListVersion
		{
			get
			{
				CsType t = GetClone();
				t.CollectionType = CsCollectionType.IList;
				return t;
			}
		}
	}
}
