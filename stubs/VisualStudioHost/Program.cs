// Stand-in for Visual Studio, which hosts the SQL item wizard and no registry serves. It does
// Visual Studio's part and no more: a _DTE whose ActiveSolutionProjects holds one project (none
// without an argument) whose top-level item DBCode is the folder named on the command line; it
// calls RunStarted as Visual Studio does when the SQL item is added, and prints $version$.
// Usage: mono VisualStudioHost.exe [DBCODE_FOLDER]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using rallaVex.CoreGen.VS_Template.WizardExtensions;

namespace VisualStudioHost
{
    /// <summary>
    /// An object of interface T that answers the property reads named in its members.
    /// </summary>
    class Automation<T> : RealProxy
    {
        readonly Dictionary<string, Func<object[], object>> members;

        Automation(Dictionary<string, Func<object[], object>> members) : base(typeof(T))
        {
            this.members = members;
        }

        public static T Create(Dictionary<string, Func<object[], object>> members)
        {
            return (T)new Automation<T>(members).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            Func<object[], object> member;
            if (!members.TryGetValue(call.MethodName, out member))
                return new ReturnMessage(new NotSupportedException(typeof(T).Name + "." + call.MethodName), call);
            return new ReturnMessage(member(call.Args), null, 0, call.LogicalCallContext, call);
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            var projects = new List<object>();
            if (args.Length > 0)
            {
                ProjectItem dbCode = Automation<ProjectItem>.Create(new Dictionary<string, Func<object[], object>>
                {
                    { "get_Name", a => "DBCode" },
                    { "get_FileNames", a => (short)a[0] == 0 ? args[0] : null }
                });
                ProjectItems items = Automation<ProjectItems>.Create(new Dictionary<string, Func<object[], object>>
                {
                    { "GetEnumerator", a => new ArrayList { dbCode }.GetEnumerator() }
                });
                projects.Add(Automation<Project>.Create(new Dictionary<string, Func<object[], object>>
                {
                    { "get_ProjectItems", a => items }
                }));
            }
            _DTE dte = Automation<_DTE>.Create(new Dictionary<string, Func<object[], object>>
            {
                { "get_ActiveSolutionProjects", a => projects.ToArray() }
            });

            var replacements = new Dictionary<string, string>();
            try
            {
                new SQLItemTemplateWE().RunStarted(dte, replacements, WizardRunKind.AsNewItem, new object[0]);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return 1;
            }
            Console.WriteLine(replacements["$version$"]);
            return 0;
        }
    }
}
