// Stand-in for Microsoft.VisualStudio.TemplateWizard, which Visual Studio ships and no registry
// serves: only the members that SQLItemTemplateWE uses.
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
    public enum WizardRunKind
    {
        AsNewItem,
        AsNewProject,
        AsMultiProject
    }

    public interface IWizard
    {
        void BeforeOpeningFile(ProjectItem projectItem);
        void ProjectFinishedGenerating(Project project);
        void ProjectItemFinishedGenerating(ProjectItem projectItem);
        void RunFinished();
        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);
        bool ShouldAddProjectItem(string filePath);
    }
}
