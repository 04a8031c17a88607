/*
 * Visual Studio item-template wizard that supplies the $version$ replacement. When the wizard
 * starts, it scans the DBCode item of the first active project for existing database versions and
 * asks DbDeployer for the next one. The other IWizard callbacks do nothing, and every file is
 * added.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Version = System.Version;

namespace rallaVex.CoreGen.VS_Template.WizardExtensions
{
    public class SQLItemTemplateWE : IWizard
    {
        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public void ProjectFinishedGenerating(Project project)
        {
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public void RunFinished()
        {
        }

        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary,
                               WizardRunKind runKind, object[] customParams)
        {
            var dte = (_DTE) automationObject;

            var activeProjects = (object[]) dte.ActiveSolutionProjects;

            // With no project selected there is nowhere to look for versions, so the wizard stops.
            if (activeProjects.Length == 0)
            {
                throw new Exception("Active projects is 0");
            }

            var project = (Project) activeProjects[0];

            var items = project.ProjectItems;

            var allVersions = new Dictionary<Version, rallaVex.DBVersioning.DbVersion>();

            foreach (ProjectItem component in items)
            {
                // Each item named DBCode is scanned, and its first file name is the folder path
                // given to ScanDirectory.
                if (component.Name == "DBCode")
                {
                    var directoryInfo = new DirectoryInfo(component.FileNames[0]);
                    rallaVex.DBVersioning.DbDeployer.ScanDirectory(allVersions, directoryInfo);
                }
            }

            // With no DBCode item the key list is empty, and the result then depends on
            // GetNextVersion alone.
            var nextVersion = rallaVex.DBVersioning.DbDeployer.GetNextVersion(allVersions.Keys.ToList());

            replacementsDictionary.Add("$version$", nextVersion.ToString());
        }

        public bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }
    }
}
