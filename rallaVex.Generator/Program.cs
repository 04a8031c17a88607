/*
 * Reads configuration from the command-line arguments, then runs code generation and database
 * deployment when their boolean settings are on, printing the deployer's messages and turning any
 * exception into a flattened console message.
 */
using Utils.Configuration;
using Utils.ExceptionHandling;
using rallaVex.CoreGen.Facade;
using rallaVex.DBVersioning;

namespace rallaVex.Generator
{
    class Program
    {
        static int Main(string[] args)
        {
            try
            {
                // Must run before the two flag checks below, since both flags are read from this
                // configuration.
                Config.Init(args);
                if (Config.GetBoolean("GenerateDL"))
                {
                    var generator = new DLGenerator();
                    generator.Generate();
                }

                if (Config.GetBoolean("DeployDB"))
                {
                    var deployer = new SqlDbDeployer();
                    deployer.Execute();
                    // Info messages print before errors, and neither list changes the exit code of
                    // 0.
                    foreach (var s in deployer.InfoMessages)
                    {
                        System.Console.WriteLine(s);
                    }

                    foreach (var s in deployer.ErrorMessages)
                    {
                        System.Console.WriteLine(s);
                    }
                }

                return 0;
            }
            catch (System.Exception ex)
            {
                string errorMessage = ExceptionParsing.FlatMessage(ex, true);
                System.Console.WriteLine(errorMessage);
                // Any exception, including one from configuration or generation, ends with exit
                // code 1.
                return 1;
            }            
        }
    }
}
