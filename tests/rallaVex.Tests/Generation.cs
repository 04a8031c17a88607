/*
 * Holds the shared fixture for the generation tests: one definition that exercises lookups,
 * inheritance, audit, property mutations, every association kind and a parameterised loader.
 * Alongside it are helpers that run the generator, start a built program with its output captured,
 * and compile the generated data-access project. Run builds the key=value settings, passes them to
 * Config.Init and only then calls DLGenerator.Generate, so the static configuration is in place
 * before generation. Test parallelisation is turned off for the assembly because Config,
 * Console.Out and the AppDomain's resolve handler are process-wide state these helpers change.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.CSharp;
using rallaVex.CoreGen.Facade;
using Utils.Configuration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace rallaVex.Tests
{
    /// <summary>
    /// Runs the generator's targets the way rallaVex.Generator does: settings first, then DLGenerator.
    /// </summary>
    static class Generation
    {
        /// <summary>
        /// Other tests derive variants with string.Replace on exact fragments such as "Length='50'"
        /// and "&lt;Right Type='address' /&gt;". Editing this text can therefore turn those
        /// replacements into no-ops without any error.
        /// </summary>
        public const string Definition = @"<Project Name='Shop'><Database Name='db'><Schema Name='Sales'>
<Objects>
  <LookupTypeObject Name='status'><Option Code='NEW' Description='new order' /></LookupTypeObject>
  <StandardObject Name='person' Audit='Simple'>
    <Properties><String Name='name' Length='50' Unique='true' /><Integer Name='age' Default='0' /></Properties>
    <PropertyMutations><Rename Name='fullName' NewName='name' /><Delete Name='nickname' /></PropertyMutations>
  </StandardObject>
  <StandardObject Name='customer' Inherits='person' Audit='History'><Properties><Boolean Name='vip' Required='false' /></Properties></StandardObject>
  <StandardObject Name='product'>
    <Properties><Decimal Name='price' MaxDigits='8' MaxDecimals='2' /><Float Name='weight' Type='Double' /><UniqueID Name='code' /><DateTime Name='added' /></Properties>
  </StandardObject>
  <StandardObject Name='address'><Properties><String Name='street' /></Properties></StandardObject>
</Objects>
<Associations>
  <Many-Many Name='customer-product'><Left Type='customer' /><Right Type='product' /></Many-Many>
  <Many-One Name='customer-status'><Left Type='customer' /><Right Type='status' /></Many-One>
  <One-One Name='customer-address'><Left Type='customer' /><Right Type='address' /></One-One>
</Associations>
<Loaders>
  <Loader Name='byStatus' First='PARAM' Max='PARAM' Indexed='true'>
    <LoadedObject Type='customer' />
    <Filters>
      <Filter Property='vip' />
      <Filter Property='status.code' Multiple='true' />
      <Filter Property='address'><Filter Property='street' NullValue='true' /></Filter>
    </Filters>
    <Sorts><Descending Property='vip' /></Sorts>
  </Loader>
</Loaders>
</Schema></Database></Project>";

        /// <summary>
        /// The test output folder; the helpers load the generator, its target assemblies and the
        /// other programs from here.
        /// </summary>
        public static string Bin
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// The folder the build lays out for the generator.
        /// </summary>
        public static string NHibernateDllPath
        {
            // Climbs three levels up from the output folder before descending into build, so a
            // change in output depth changes which folder this resolves to.
            get { return Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "build", "NHibernate", "1.2.1")); }
        }

        /// <summary>
        /// The folder the SQL target writes versioned scripts to, matching the DbCodeSubPath and
        /// GeneratedDbCodeSubPath values that Run passes.
        /// </summary>
        public static string DbCode(string appCode)
        {
            return Path.Combine(appCode, "DBCode", "Generated");
        }

        /// <summary>
        /// Writes the definition beside the AppCode folder and generates the given targets into it.
        /// </summary>
        public static void Run(string appCode, string definition, string targets, params string[] settings)
        {
            // The definition is written to the parent of appCode and overwrites any earlier one,
            // so repeated runs on one folder use the newest text.
            string definitionPath = Path.Combine(Path.GetDirectoryName(appCode), "Definition.xml");
            File.WriteAllText(definitionPath, definition);
            // Each target name the tests pass in targets (SQL, HBM, CS) has a matching
            // GenerationTargetAsm and GenerationTargetType pair here, keyed by the suffix after
            // the dash.
            var args = new List<string>
            {
                "AppCodePath=" + appCode, "DLDefinitionSubPath=" + definitionPath, "GenerationTargets=" + targets,
                "DbCodeSubPath=DBCode", "GeneratedDbCodeSubPath=Generated", "SqlDialect=TSQL",
                "BaseNamespace=Company", "BaseAssemblyName=Company",
                "UtilsDllPath=" + Path.Combine(Bin, "Utils.dll"), "NHibernateDllPath=" + NHibernateDllPath,
                "GeneratorPath=" + Path.Combine(Bin, "rallaVex.Generator.exe"),
                "GenerationTargetAsm-SQL=" + Path.Combine(Bin, "rallaVex.SqlGen.dll"),
                "GenerationTargetType-SQL=rallaVex.SqlGen.SqlDescriptors.SqlProject",
                "GenerationTargetAsm-HBM=" + Path.Combine(Bin, "rallaVex.HbmGen.dll"),
                "GenerationTargetType-HBM=rallaVex.HbmGen.HbmDescriptors.HbmProject",
                "GenerationTargetAsm-CS=" + Path.Combine(Bin, "rallaVex.CsGen.dll"),
                "GenerationTargetType-CS=rallaVex.CsGen.CsDescriptors.CsProject",
            };
            // Caller settings are added after the defaults.
            args.AddRange(settings);
            // Init comes first so that Generate finds its settings in the static Config.
            Config.Init(args.ToArray());
            new DLGenerator().Generate();
        }

        /// <summary>
        /// Runs a program of the build as its users start it, and returns its exit code and output.
        /// </summary>
        public static Tuple<int, string> RunProgram(string program, params string[] args)
        {
            // The entry point is invoked inside this process, so the program shares Config and
            // other static state with the tests; the cast to int expects Main to return its exit
            // code.
            MethodInfo main = Assembly.LoadFrom(Path.Combine(Bin, program)).EntryPoint;
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Output is captured by swapping Console.Out, and the finally block restores the
            // original even when Main throws, so later tests still write to the real console.
            Console.SetOut(output);
            try
            {
                // Trim drops the trailing newline, which lets callers compare the output with
                // StartsWith and EndsWith.
                return Tuple.Create((int)main.Invoke(null, new object[] { args }), output.ToString().Trim());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// Compiles the generated DAL project as its project file lists it: compiled files, embedded
        /// mappings and references.
        /// </summary>
        public static Assembly CompileDal(string appCode, string projectFile)
        {
            // Files come from the items the project file declares rather than from a folder
            // listing, so only what the generated csproj lists is compiled and embedded.
            XDocument project = XDocument.Load(Path.Combine(appCode, projectFile));
            // The project elements live in the MSBuild namespace; without it Descendants would
            // match nothing.
            XNamespace ns = "http://schemas.microsoft.com/developer/msbuild/2003";
            Func<string, string[]> items = type => project.Descendants(ns + type)
                .Select(e => Path.Combine(appCode, e.Attribute("Include").Value)).ToArray();
            // A Reference with a HintPath uses that path; otherwise its Include plus ".dll" is
            // handed to the compiler to resolve, for example Include 'System.Xml' becomes
            // 'System.Xml.dll'.
            var parameters = new CompilerParameters(project.Descendants(ns + "Reference")
                .Select(r => r.Element(ns + "HintPath") != null ? r.Element(ns + "HintPath").Value : r.Attribute("Include").Value + ".dll").ToArray());
            // The assembly is written beside appCode and named after the single AssemblyName
            // element; Single throws if the project has none or several.
            parameters.OutputAssembly = Path.Combine(Path.GetDirectoryName(appCode), project.Descendants(ns + "AssemblyName").Single().Value + ".dll");
            parameters.EmbeddedResources.AddRange(items("EmbeddedResource"));
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(parameters, items("Compile"));
            // Only errors fail the test, and the text of each remaining error appears in the
            // assertion failure.
            Assert.Empty(results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ToString()));
            Assembly dal = Assembly.LoadFrom(parameters.OutputAssembly);
            // An assembly loaded with LoadFrom may not be found by a later lookup by name, so this
            // handler returns the loaded copy for that exact full name; it is never removed.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => args.Name == dal.FullName ? dal : null;
            return dal;
        }
    }
}
