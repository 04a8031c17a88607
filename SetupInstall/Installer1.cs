/*
 * Finishes a setup run by packing Visual Studio template folders into zip archives and writing the
 * generator's application settings. Install first lets the base installer run. Then, for each
 * Visual Studio version whose check parameter is "1", it fills the target directory into the
 * project template, zips the project and item template folders in place and removes their loose
 * files. It always ends by updating the generator's .config in the target directory and creating
 * SystemAppConfigFile.xml if it is absent. Uninstall deletes only the archives; all folders and
 * the target directory are read from Context.Parameters.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using Utils.IO;

namespace SetupInstall
{
	/// <summary>
	/// RunInstaller(true) lets installer tooling find this class and run it as a custom action.
	/// </summary>
	[System.ComponentModel.RunInstaller(true)]
	public class Installer1 : System.Configuration.Install.Installer
	{
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public Installer1()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		/// <summary>
		/// A missing parameter comes back as null. Each Zip property below combines its folder with
		/// a fixed archive name, so the archive is placed inside the folder it packs.
		/// </summary>
		public string VS2008ProjTemp
		{
			get
			{
				return Context.Parameters["vs2008projtemp"];
			}
		}

		public string VS2008ProjTempZip
		{
			get
			{
				return System.IO.Path.Combine(VS2008ProjTemp, "rallaVex.zip");
			}
		}

		public string VS2008ItTemp
		{
			get
			{
				return Context.Parameters["vs2008ittemp"];
			}
		}

		public string VS2008ItTempZip
		{
			get
			{
				return System.IO.Path.Combine(VS2008ItTemp, "SQLItemTemplate.zip");
			}
		}

		/// <summary>
		/// True only for the exact text "1"; a missing parameter or any other value skips the 2008
		/// templates.
		/// </summary>
		public bool VS2008Check
		{
			get
			{
				return Context.Parameters["vs2008check"] == "1";
			}
		}

		public string VS2010ProjTemp
		{
			get
			{
				return Context.Parameters["vs2010projtemp"];
			}
		}

		public string VS2010ProjTempZip
		{
			get
			{
				return System.IO.Path.Combine(VS2010ProjTemp, "rallaVex.zip");
			}
		}

		public string VS2010ItTemp
		{
			get
			{
				return Context.Parameters["vs2010ittemp"];
			}
		}

		public string VS2010ItTempZip
		{
			get
			{
				return System.IO.Path.Combine(VS2010ItTemp, "SQLItemTemplate.zip");
			}
		}

		/// <summary>
		/// Same rule as VS2008Check: only "1" enables the 2010 templates.
		/// </summary>
		public bool VS2010Check
		{
			get
			{
				return Context.Parameters["vs2010check"] == "1";
			}
		}
		
		public string TargetDir
		{
			get
			{
				return Context.Parameters["targetdir"];
			}
		}

		/// <summary>
		/// base.Install runs first so the standard install completes before templates and config
		/// are changed. The config step runs even when neither version is checked.
		/// </summary>
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);

			if (VS2008Check)
			{
				PrepareProjectTemplate(VS2008ProjTemp, VS2008ProjTempZip);
				PrepareItemTemplate(VS2008ItTemp, VS2008ItTempZip);
			}
			if (VS2010Check)
			{
				PrepareProjectTemplate(VS2010ProjTemp, VS2010ProjTempZip);
				PrepareItemTemplate(VS2010ItTemp, VS2010ItTempZip);
			}

			PrepareConfigFile();
		}

		private void ShowPropertiesWindow()
		{
			var form = new Properties();
			form.ShowDialog();
		}

		/// <summary>
		/// Definition.xml gets the target directory with spaces encoded, e.g. C:\Program Files\App
		/// becomes C:\Program%20Files\App, while the .csproj gets it unchanged. Both files must
		/// exist in the folder or the read throws.
		/// </summary>
		private void PrepareProjectTemplate(string folder, string zip)
		{
			// Replace corresponding tags with the target directory
			string definitionFilePath = Path.Combine(folder, "Definition.xml");
			string defFileContent = File.ReadAllText(definitionFilePath);
			File.Delete(definitionFilePath);
			File.WriteAllText(definitionFilePath,
				defFileContent.Replace("#TargetDir#", TargetDir.Replace(" ", "%20")));
			string projectFilePath = Path.Combine(folder, "rallaVexTemplate.csproj");
			string projFileContent = File.ReadAllText(projectFilePath);
			File.Delete(projectFilePath);
			File.WriteAllText(projectFilePath,
				projFileContent.Replace("#TargetDir#", TargetDir));

			// Zip folder content
			if (File.Exists(zip))
				File.Delete(zip);
			// The old archive is deleted first so it is not packed into the new one. AddDirectory
			// takes the whole folder, subfolders included, but only top-level files are deleted
			// afterwards, so subfolders stay beside the archive.
			using (ZipFile z = new ZipFile(zip))
			{
				z.AddDirectory(folder);
				z.Save();
			}

			// Delete the folder's files except the zip
			foreach (string file in Directory.GetFiles(folder))
				if (file != zip)
					File.Delete(file);
		}

		/// <summary>
		/// Same zip-and-clear steps as PrepareProjectTemplate, without tag replacement, so item
		/// template files are packed as they are.
		/// </summary>
		private void PrepareItemTemplate(string folder, string zip)
		{
			// Zip folder content
			if (File.Exists(zip))
				File.Delete(zip);
			using (ZipFile z = new ZipFile(zip))
			{
				z.AddDirectory(folder);
				z.Save();
			}

			// Delete the folder's files except the zip
			foreach (string file in Directory.GetFiles(folder))
				if (file != zip)
					File.Delete(file);
		}

		/// <summary>
		/// The .config must already exist in TargetDir and contain configuration/appSettings, or
		/// the load or the lookups fail. Every setting goes through AddAppSetting, so a rerun
		/// updates values instead of adding duplicate keys.
		/// </summary>
		private void PrepareConfigFile()
		{
			string configFilePath = Path.Combine(TargetDir, "rallaVex.Generator.exe.config");
			XmlDocument doc = new XmlDocument();
			doc.Load(configFilePath);
			XmlNode appSettings = doc.SelectSingleNode("configuration/appSettings");

			// GeneratorPath
			string key = "GeneratorPath",
				val = Path.Combine(TargetDir, "rallaVex.Generator.exe");
			AddAppSetting(doc, appSettings, key, val, true);

			// SystemAppConfigFile
			key = "SystemAppConfigFile";
			val = Path.Combine(TargetDir, "SystemAppConfigFile.xml");
			AddAppSetting(doc, appSettings, key, val, true);

			// UtilsDllPath
			key = "UtilsDllPath";
			val = Path.Combine(TargetDir, "Utils.dll");
			AddAppSetting(doc, appSettings, key, val, true);

			// NHibernateDllPath
			key = "NHibernateDllPath";
			val = Path.Combine(TargetDir, "NHibernate/1.2.1");
			AddAppSetting(doc, appSettings, key, val, true);

			// GenerationTargets
			key = "GenerationTargets";
			// Each name in this semicolon list has a matching GenerationTargetAsm- and
			// GenerationTargetType- pair below, giving an assembly path and a type name.
			val = "SQL;HBM;CS";
			AddAppSetting(doc, appSettings, key, val, true);

			// SqlGen
			key = "GenerationTargetAsm-SQL";
			val = Path.Combine(TargetDir, "rallaVex.SqlGen.dll");
			AddAppSetting(doc, appSettings, key, val, true);

			key = "GenerationTargetType-SQL";
			val = "rallaVex.SqlGen.SqlDescriptors.SqlProject";
			AddAppSetting(doc, appSettings, key, val, true);

			// CsGen
			key = "GenerationTargetAsm-CS";
			val = Path.Combine(TargetDir, "rallaVex.CsGen.dll");
			AddAppSetting(doc, appSettings, key, val, true);

			key = "GenerationTargetType-CS";
			val = "rallaVex.CsGen.CsDescriptors.CsProject";
			AddAppSetting(doc, appSettings, key, val, true);

			// HbmGen
			key = "GenerationTargetAsm-HBM";
			val = Path.Combine(TargetDir, "rallaVex.HbmGen.dll");
			AddAppSetting(doc, appSettings, key, val, true);

			key = "GenerationTargetType-HBM";
			val = "rallaVex.HbmGen.HbmDescriptors.HbmProject";
			AddAppSetting(doc, appSettings, key, val, true);

			// Save changes
			doc.Save(configFilePath);

			// Now if necessary create the SystemAppConfig file
			string systemAppConfigFilePath = Path.Combine(TargetDir, "SystemAppConfigFile.xml");
			// Written only when missing, so an existing SystemAppConfigFile.xml is kept across
			// reinstalls; its text comes from IO.GetEmbedResTextFromCalAsm.
			if (!File.Exists(systemAppConfigFilePath))
			{
				string content = IO.GetEmbedResTextFromCalAsm("SystemAppConfigFile.xml");
				File.WriteAllText(systemAppConfigFilePath, content);
			}
		}

		/// <summary>
		/// Looks for an add element whose key attribute equals name. If one is found, only its
		/// value attribute is replaced and the method returns; otherwise a new add element is
		/// appended at the end of appSettings. The name is placed straight into a single-quoted
		/// XPath literal, so it must not contain a single quote.
		/// </summary>
		private void AddAppSetting(XmlDocument document, XmlNode appSettings, string name, string value, bool overwrite)
		{
			// Check if already exists and overwrite value
			XmlNode exists = appSettings.SelectSingleNode(String.Format("add[@key='{0}']", name));
			if (exists != null)
			{
				exists.Attributes["value"].Value = value;
				return;
			}

			// If not create element and insert
			XmlElement element = document.CreateElement("add");
			element.SetAttribute("key", name);
			element.SetAttribute("value", value);
			appSettings.AppendChild(element);
		}

		/// <summary>
		/// Removes only the zip archives built during Install; the loose template files were
		/// already deleted when the folders were packed.
		/// </summary>
		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall (savedState);

			// Remove zip files
			if (File.Exists(VS2008ProjTempZip) && !String.IsNullOrEmpty(VS2008ProjTempZip))
				File.Delete(VS2008ProjTempZip);
			if (File.Exists(VS2008ItTempZip) && !String.IsNullOrEmpty(VS2008ItTempZip))
				File.Delete(VS2008ItTempZip);
			if (File.Exists(VS2010ProjTempZip) && !String.IsNullOrEmpty(VS2010ProjTempZip))
				File.Delete(VS2010ProjTempZip);
			if (File.Exists(VS2010ItTempZip) && !String.IsNullOrEmpty(VS2010ItTempZip))
				File.Delete(VS2010ItTempZip);
		}
	}
}
