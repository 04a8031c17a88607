// Stand-in for the installer host (Windows Installer, or installutil on Windows). Mono's
// installutil hands a custom action neither an InstallContext nor its /key=value parameters and
// always calls Install, so this does the host's part and no more: it puts each /key=value into
// the context's parameters and runs Install then Commit of every [RunInstaller(true)] installer
// of the assembly, or Uninstall with /u.
// Usage: mono InstallUtilHost.exe [/u] /key=value ... ASSEMBLY
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

namespace InstallUtilHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            bool uninstall = args.Contains("/u");
            var context = new InstallContext();
            foreach (string arg in args.Where(a => a.StartsWith("/") && a.Contains("=")))
            {
                string[] parts = arg.Substring(1).Split(new[] { '=' }, 2);
                context.Parameters[parts[0]] = parts[1];
            }

            Assembly assembly = Assembly.LoadFrom(args.Last());
            foreach (Type type in assembly.GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t)))
            {
                var runInstaller = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (runInstaller == null || !runInstaller.RunInstaller)
                    continue;
                var installer = (Installer)Activator.CreateInstance(type);
                installer.Context = context;
                var state = new Hashtable();
                try
                {
                    if (uninstall)
                    {
                        installer.Uninstall(state);
                    }
                    else
                    {
                        installer.Install(state);
                        installer.Commit(state);
                    }
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine("{0} of {1} failed: {2}", uninstall ? "Uninstall" : "Install", type, exception);
                    return 1;
                }
                Console.WriteLine("{0} of {1} done", uninstall ? "Uninstall" : "Install", type);
            }
            return 0;
        }
    }
}
