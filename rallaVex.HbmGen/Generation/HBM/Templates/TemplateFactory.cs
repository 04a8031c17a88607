/*
 * Provides the text templates for each HBM mapping fragment: class, collection variants, id,
 * joined subclass and its key, many-to-one, one-to-one, property and version. Every public getter
 * goes through GetTemplate with a fixed file name, so all templates come from embedded resources
 * under one common prefix. Callers such as HbmIdProperty fill the returned template's values and
 * append the filled-in text to their output.
 */
using System;
using Utils.IO;
using Utils.Text;
using Utils.Configuration;

namespace rallaVex.CoreGen.Generation.HBM.Templates
{
	internal class TemplateFactory
	{
		internal static TextTemplate GetClass()
		{
			return GetTemplate("Class.hbm");
		}

		internal static TextTemplate GetCollection()
		{
			return GetTemplate("Collection.hbm");
		}
		
		internal static TextTemplate GetCollectionIndex()
		{
			return GetTemplate("CollectionIndex.hbm");
		}
		
		internal static TextTemplate GetCollectionManyMany()
		{
			return GetTemplate("CollectionManyMany.hbm");
		}
		
		internal static TextTemplate GetCollectionOneMany()
		{
			return GetTemplate("CollectionOneMany.hbm");
		}

		internal static TextTemplate GetId()
		{
			return GetTemplate("Id.hbm");
		}

		internal static TextTemplate GetJoinedSubclass()
		{
			return GetTemplate("JoinedSubclass.hbm");
		}

		internal static TextTemplate GetJoinedSubclassKey()
		{
			return GetTemplate("JoinedSubclassKey.hbm");
		}
		
		internal static TextTemplate GetManyOne()
		{
			return GetTemplate("ManyOne.hbm");
		}
		
		internal static TextTemplate GetOneOne()
		{
			return GetTemplate("OneOne.hbm");
		}
		
		internal static TextTemplate GetProperty()
		{
			return GetTemplate("Property.hbm");
		}
		
		internal static TextTemplate GetVersion()
		{
			return GetTemplate("Version.hbm");
		}

		private static TextTemplate GetTemplate(string name)
		{
			// The resource name is the file name with "Templates." in front, so "Id.hbm" is
			// requested as "Templates.Id.hbm"; renaming or moving a template file must keep this
			// prefix.
			return TextTemplate.GetFromContent(IO.GetEmbedResTextFromCalAsm(@"Templates." + name));
		}
	}
}
