/*
 * Entry point: sets up logging and the configuration from ZenveVikAppConfig.xml beside the
 * executable and applies the configured interface language. It then either registers an
 * application from the command line or opens one of four wizards. Console registration returns an
 * exit code, while the wizard path runs a Windows Forms message loop on the STA thread and returns
 * 0 when the wizard closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal static class Program
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// "site applicationPath collectionCode" registers from the command line and ends with 0,
        /// or with the ConsoleRegistrationException's code, or 1 on another failure. Otherwise one
        /// word names the wizard to open (AddCollections, RegisterLauncher, PrepareLauncherConfig);
        /// without one the registration wizard opens.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            var configFile = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenveVikAppConfig.xml"));
            log4net.Config.XmlConfigurator.Configure(configFile);
            IConfigManager configManager = new ConfigManager(configFile.FullName);
            LanguageManager.SetLanguage(configManager.GuiLanguage);
            IProductVariableResolver productVariableResolver = new ProductVariableResolver(configManager);

            var arguments = new Arguments();
            // Two or more arguments fill site, path and an optional collection command. Fewer
            // leave Arguments at its defaults, and a fourth argument is ignored.
            if (args.Length > 1)
            {
                arguments.SccmSiteName = args[0];
                arguments.ApplicationPath = args[1];
                arguments.CollectionCommand = args.Length > 2 ? args[2] : null;
            }

            if (!arguments.IsInGuiMode)
            {
                try
                {
                    new ConsoleRegistrationManager(arguments, configManager, productVariableResolver).RegisterApplication();
                    return 0;
                }
                catch (ConsoleRegistrationException e)
                {
                    // The exception's own ExitCode is returned, so callers can tell failures
                    // apart; other exceptions map to 1.
                    Log.Error(e.Message);
                    Console.Error.WriteLine(e.Message);
                    return e.ExitCode;
                }
                catch (Exception e)
                {
                    Log.Error(e.Message, e);
                    Console.Error.WriteLine(e.Message);
                    return 1;
                }
            }

            ICacheManager cacheManager = new CacheManager();
            var sccmProxy = new SccmProxy();
            IStepFactory stepFactory;
            // Only exactly one argument picks a wizard, matched by case-sensitive name. No
            // argument, an unknown word, or several arguments in GUI mode open the registration
            // wizard.
            switch (args.Length == 1 ? args[0] : string.Empty)
            {
                case "AddCollections":
                    stepFactory = new AddCollectionsStepFactory(configManager, productVariableResolver, cacheManager, sccmProxy);
                    break;
                case "RegisterLauncher":
                    stepFactory = new RegisterLauncherStepFactory(configManager, productVariableResolver, cacheManager, sccmProxy);
                    break;
                case "PrepareLauncherConfig":
                    stepFactory = new PrepareLauncherConfigStepFactory(configManager, productVariableResolver, cacheManager, sccmProxy);
                    break;
                default:
                    stepFactory = new RegisterApplicationStepFactory(configManager, productVariableResolver, cacheManager, sccmProxy);
                    break;
            }

            // Called before WizardForm is built, so its controls take the visual styles.
            Application.EnableVisualStyles();
            Application.Run(new WizardForm(new StepController(stepFactory)));
            return 0;
        }
    }
}
