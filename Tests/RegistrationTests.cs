/*
 * Exercises registering packages on a TestSite from the command line and from the wizard. Packages
 * are made with MakePackage, one folder per deployment type. They are registered through
 * ConsoleRegistrationManager or by filling the caches that UserControlStepRegister reads. The
 * tests then connect a proxy to the site and check applications, deployment types, collections,
 * deployments and copied files. Other tests cover rebuilding steps after going back, reading
 * deployment configs from folders, creating and deploying collection sets, and finding superseded
 * applications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.RegistrationWizard;
using Velvenor.ZenveVik.App.Sccm;
using Xunit;

namespace Tests
{
    public class RegistrationTests : IDisposable
    {
        private readonly TestSite site = new TestSite();

        public void Dispose()
        {
            site.Dispose();
        }

        /// <summary>
        /// Runs one registration as the console would, with site name, package path and collection
        /// code. A refusal comes out as ConsoleRegistrationException with an exit code.
        /// </summary>
        private void RegisterFromCommandLine(string path, string collectionCode)
        {
            var arguments = new Arguments { SccmSiteName = "test", ApplicationPath = path, CollectionCommand = collectionCode };
            new ConsoleRegistrationManager(arguments, site.Config, new ProductVariableResolver(site.Config)).RegisterApplication();
        }

        [Fact]
        public void CommandLineRegistersCopiedPackageWithCollections()
        {
            // Docs holds no deployment type, so only Msi_ML_X86 and Script_DE_X64 become
            // deployment types.
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi", "Script_DE_X64/install.cmd", "Docs/readme.txt");

            RegisterFromCommandLine(path, "USWA");

            string deployed = Path.Combine(site.Root, "deploy", "Acme", "Acme_Tool_1.0_001");
            Assert.True(File.Exists(Path.Combine(deployed, "Msi_ML_X86", "Tool.msi")));
            Assert.True(File.Exists(Path.Combine(deployed, "Script_DE_X64", "install.cmd")));
            // commands.txt under the site root is expected to hold the deployed folder and then
            // the product name.
            Assert.Equal(new[] { deployed, "Tool" }, File.ReadAllLines(Path.Combine(site.Root, "commands.txt")));
            var proxy = site.Connect();
            var application = proxy.GetApplicationByName("Acme Tool 1.0 001");
            // Folder names become deployment type names with spaces, so Msi_ML_X86 gives Msi ML
            // X86.
            Assert.Equal(new[] { "Msi ML X86", "Script DE X64" }, proxy.GetDeploymentTypesByApplication(application.ModelName));
            // An available code makes the install collection available; uninstall is always required.
            Assert.True(proxy.IsDeploymentExisting("Acme Tool 1.0 001", "USWA Acme Tool"));
            Assert.True(proxy.IsDeploymentExisting("Acme Tool 1.0 001", "USWR Acme Tool Uninstall"));
            // No required install collection is made besides the available one.
            Assert.False(proxy.IsCollectionExisting("USWR Acme Tool"));
        }

        [Fact]
        public void CommandLineStopsOnExistingCollectionAndOnWarning()
        {
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi");
            // The first version is registered with DSWR, so its collection exists when the second
            // version asks for the same code.
            RegisterFromCommandLine(path, "DSWR");
            string secondPath = site.MakePackage("Acme_Tool_1.1_001", "Msi_ML_X86/Tool.msi");
            // Script_ML_X86 is an empty folder, which the reader flags with a warning.
            string warningPath = site.MakePackage("Acme_Other_1.0_001", "Script_ML_X86/");

            // The existing collection gives exit code 3 and the warning gives 4.
            Assert.Equal(3, Assert.Throws<ConsoleRegistrationException>(() => RegisterFromCommandLine(secondPath, "DSWR")).ExitCode);
            Assert.Equal(4, Assert.Throws<ConsoleRegistrationException>(() => RegisterFromCommandLine(warningPath, "DSWR")).ExitCode);
            // A refused version is neither on the site nor copied to the deploy folder.
            Assert.False(site.Connect().IsApplicationNameExisting("Acme Tool 1.1 001"));
            Assert.False(Directory.Exists(Path.Combine(site.Root, "deploy", "Acme", "Acme_Tool_1.1_001")));
        }

        [Fact]
        public void WizardRegisterStepRunsRegistrationAndLeavesStatus()
        {
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi");
            // The caches are filled as the earlier wizard pages would leave them.
            var product = ProductInfo.Parse("Acme_Tool_1.0_001", '_', DateTime.UtcNow);
            var cacheManager = new CacheManager();
            ((CacheSccmSite)cacheManager.GetCache(CacheType.StepSccmSite)).SccmSite = site.Config.SccmSites.Single();
            var cacheApplication = (CacheApplication)cacheManager.GetCache(CacheType.StepApplication);
            cacheApplication.PathApplication = path;
            cacheApplication.ProductInfo = product;
            ((CacheDeploymentType)cacheManager.GetCache(CacheType.StepDeploymentType)).DeploymentConfigs = DeploymentConfigReader.Read(path, site.Config, product).ToList();
            // One device collection for install, created during registration.
            var collection = new CollectionCommand(CollectionType.Device, true, "DSWR Acme Tool", CollectionAction.Install, false, false) { CreateCollection = true };
            ((CacheCollection)cacheManager.GetCache(CacheType.StepCollection)).Collections = new[] { collection };
            ((CacheSupersedence)cacheManager.GetCache(CacheType.StepSupersedence)).Supersedes = new List<Supersede>();

            var step = new UserControlStepRegister(StepType.StepRegister, site.Config, cacheManager, new SccmProxy(), false);
            step.Init();
            // Polls up to about 30 seconds for the step to offer Next.
            for (int i = 0; i < 300 && !step.NextCommands.Contains(Cmd.Next); i++)
            {
                Thread.Sleep(100);
            }

            // The status holds the localized success message.
            Assert.Equal(LanguageManager.GetString(MLExpression.RegistrationWasSuccessful), ((CacheRegister)cacheManager.GetCache(CacheType.StepRegister)).Status);
            Assert.True(site.Connect().IsDeploymentExisting("Acme Tool 1.0 001", "DSWR Acme Tool"));
        }

        [Fact]
        public void AnotherPackageChosenAfterBackGetsItsOwnDeploymentTypes()
        {
            // Two versions of the product exist, but only the first path goes into the cache.
            string first = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi");
            site.MakePackage("Acme_Tool_1.1_001", "Msi_DE_X64/Tool.msi");
            var cacheManager = new CacheManager();
            ((CacheSccmSite)cacheManager.GetCache(CacheType.StepSccmSite)).SccmSite = site.Config.SccmSites.Single();
            ((CacheApplication)cacheManager.GetCache(CacheType.StepApplication)).PathApplication = first;
            var cache = (CacheDeploymentType)cacheManager.GetCache(CacheType.StepDeploymentType);
            var factory = new RegisterApplicationStepFactory(site.Config, new ProductVariableResolver(site.Config), cacheManager, site.Connect());

            // Validating the application step and then the deployment type step fills
            // DeploymentConfigs.
            Assert.True(factory.CreateStep(StepType.StepApplication).DoValidate().Success);
            Assert.True(factory.CreateStep(StepType.StepDeploymentType).DoValidate().Success);
            var edited = cache.DeploymentConfigs;
            // Validating the application step again without a change keeps the same list object,
            // so edits from the deployment type page survive going back.
            Assert.True(factory.CreateStep(StepType.StepApplication).DoValidate().Success);
            Assert.Same(edited, cache.DeploymentConfigs);

            // A fresh application step with the version combo set to 1.1 switches to the other
            // package.
            var application = factory.CreateStep(StepType.StepApplication);
            var version = (ComboBox)application.Controls.Find("cbxProductVersion", true).Single();
            version.SelectedIndex = version.FindStringExact("1.1");
            Assert.True(application.DoValidate().Success);
            Assert.True(factory.CreateStep(StepType.StepDeploymentType).DoValidate().Success);
            // The deployment type step now reads the 1.1 package, so the list holds only its
            // Msi_DE_X64.
            Assert.Equal(new[] { "Msi_DE_X64" }, cache.DeploymentConfigs.Select(x => x.Join('_')));
        }

        [Fact]
        public void DeploymentTypesOfOneDisplayNameGetATabEach()
        {
            // The two folder names differ only in case and so share a display name. The test
            // relies on a case-sensitive file system for both folders to exist.
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi", "msi_ML_x86/Other.msi");
            var cacheManager = new CacheManager();
            ((CacheSccmSite)cacheManager.GetCache(CacheType.StepSccmSite)).SccmSite = site.Config.SccmSites.Single();
            ((CacheApplication)cacheManager.GetCache(CacheType.StepApplication)).PathApplication = path;
            var factory = new RegisterApplicationStepFactory(site.Config, new ProductVariableResolver(site.Config), cacheManager, site.Connect());

            Assert.True(factory.CreateStep(StepType.StepApplication).DoValidate().Success);
            Assert.True(factory.CreateStep(StepType.StepDeploymentType).DoValidate().Success);
            // Both folders stay separate deployment configs.
            Assert.Equal(2, ((CacheDeploymentType)cacheManager.GetCache(CacheType.StepDeploymentType)).DeploymentConfigs.Count());
        }

        [Fact]
        public void WizardRegisterStepAddsCollectionsToSelectedApplication()
        {
            // Registering with USWR first puts the application and its collections on the site.
            RegisterFromCommandLine(site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi"), "USWR");
            var cacheManager = new CacheManager();
            ((CacheSccmSite)cacheManager.GetCache(CacheType.StepSccmSite)).SccmSite = site.Config.SccmSites.Single();
            ((CacheApplicationSelection)cacheManager.GetCache(CacheType.StepApplicationSelection)).SelectedApplication = new ProductInfo("Acme", "Tool", "1.0", "001");
            ((CacheCollection)cacheManager.GetCache(CacheType.StepCollection)).Collections = new[]
            {
                new CollectionCommand(CollectionType.Device, false, "DSWA Acme Tool", CollectionAction.Install, false, false) { CreateCollection = true },
                new CollectionCommand(CollectionType.User, true, "USWR Acme Tool Uninstall", CollectionAction.Uninstall, false, false) { IsNew = false, ForceDeploy = true },
            };

            // The site page has connected the wizard's proxy.
            var step = new UserControlStepRegister(StepType.StepRegister, site.Config, cacheManager, site.Connect(), false);
            step.Init();
            for (int i = 0; i < 300 && !step.NextCommands.Contains(Cmd.Next); i++)
            {
                Thread.Sleep(100);
            }

            // The status is the collections-added message, not the registration one.
            Assert.Equal(LanguageManager.GetString(MLExpression.IF_COLLECTIONS_ADDED), ((CacheRegister)cacheManager.GetCache(CacheType.StepRegister)).Status);
            Assert.True(site.Connect().IsDeploymentExisting("Acme Tool 1.0 001", "DSWA Acme Tool"));
        }

        [Fact]
        public void CollectionSetCreatesNewCollectionsAndDeploysToExistingOnes()
        {
            var proxy = site.Connect();
            // "Existing" is created beforehand, so the second command can deploy to it without
            // creating it.
            proxy.CreateCollection("Existing", "path", "Acme", 0, "All Users");
            // Created has CreateCollection set, and Existing is marked not new with a forced
            // deployment. Skipped has neither flag, so it is not created.
            var commands = new[]
            {
                new CollectionCommand(CollectionType.User, true, "Created", CollectionAction.Install, false, false) { CreateCollection = true },
                new CollectionCommand(CollectionType.User, true, "Existing", CollectionAction.Uninstall, false, false) { IsNew = false, ForceDeploy = true },
                new CollectionCommand(CollectionType.User, true, "Skipped", CollectionAction.Install, false, false),
            };

            new CollectionSetFactory(proxy, site.Config).GetCollectionSet("App_1", "Acme Tool 1.0 001", "Acme", false, commands).Register();

            Assert.True(proxy.IsDeploymentExisting("Acme Tool 1.0 001", "Created"));
            Assert.True(proxy.IsDeploymentExisting("Acme Tool 1.0 001", "Existing"));
            Assert.False(proxy.IsCollectionExisting("Skipped"));
        }

        [Fact]
        public void ReaderRecognisesSetupFilesAndWarns()
        {
            // Script_ML_X86 is an empty folder and Msi_ML_X64 holds two MSIs. Both are read but
            // carry warnings, while Documentation does not become a deployment type.
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/Tool.msi", "Script_DE_Full_X64/install.cmd", "AppV_ML_X64/Tool.appv",
                "Script_ML_X86/", "Msi_ML_X64/a.msi", "Msi_ML_X64/b.msi", "Documentation/readme.txt");

            var configs = DeploymentConfigReader.Read(path, site.Config, ProductInfo.Parse("Acme_Tool_1.0_001", '_', DateTime.UtcNow)).ToDictionary(x => x.Join('_'));

            // Read returns the deployment types in this order.
            Assert.Equal(new[] { "AppV_ML_X64", "Msi_ML_X64", "Msi_ML_X86", "Script_DE_Full_X64", "Script_ML_X86" }, configs.Keys);
            // An Msi folder comes back as a ScriptDeploymentConfig whose Type is Msi.
            var msi = (ScriptDeploymentConfig)configs["Msi_ML_X86"];
            Assert.Equal(DeploymentConfigType.Msi, msi.Type);
            // For a single MSI, the install program is a quiet msiexec install of that file.
            Assert.Equal("msiexec /i \"Tool.msi\" /qn", msi.InstallationProgram);
            Assert.Equal(new[] { 0, 3010 }, msi.ReturnCodes.Select(x => x.Value));
            Assert.Null(msi.Warning);
            Assert.Equal(DeploymentConfigType.Script, configs["Script_DE_Full_X64"].Type);
            Assert.Equal(DeploymentConfigType.AppV, configs["AppV_ML_X64"].Type);
            Assert.NotNull(configs["Script_ML_X86"].Warning);
            Assert.NotNull(configs["Msi_ML_X64"].Warning);
        }

        [Fact]
        public void SupersedenceOffersOlderVersionsWithTheSameDeploymentTypes()
        {
            var proxy = site.Connect();
            // Version 1.0 gets only AppV ML X86, and 1.1 gets both X86 and X64.
            foreach (var version in new[] { "1.0", "1.1" })
            {
                var types = version == "1.0" ? new[] { "AppV ML X86" } : new[] { "AppV ML X86", "AppV ML X64" };
                proxy.AddApplication(new ApplicationData("Acme Tool " + version + " 001", "Acme", version, null, null, null, true, new Dictionary<string, bool>()), null,
                    types.Select(x => (AbstractDeploymentData)new AppVDeploymentData(null, x, 0, 0, null, null, false, "a.appv", 0)).ToArray());
            }
            var cacheManager = new CacheManager();
            ((CacheSccmSite)cacheManager.GetCache(CacheType.StepSccmSite)).SccmSite = site.Config.SccmSites.Single();
            ((CacheApplication)cacheManager.GetCache(CacheType.StepApplication)).ProductInfo = new ProductInfo("Acme", "Tool", "2.0", "001");
            ((CacheDeploymentType)cacheManager.GetCache(CacheType.StepDeploymentType)).DeploymentConfigs =
                new[] { new AppVDeploymentConfig(new DeploymentTypeInfo(InstallationType.AppV, "ML", Architecture.X86, null)) };

            // Only the constructor runs before the cache is checked; Init is not called.
            var step = new UserControlStepSupersedence(StepType.StepSupersedence, site.Config, cacheManager, new SccmProxy());

            var cache = (CacheSupersedence)cacheManager.GetCache(CacheType.StepSupersedence);
            Assert.Equal(new[] { "Acme Tool 1.0 001" }, cache.Supersedes.Select(x => x.ProductName));
            // 1.1 has a deployment type that 2.0 lacks, so it is listed apart from the versions
            // 2.0 can supersede.
            Assert.Equal(new[] { "Acme Tool 1.1 001" }, cache.AppsWithDiffDT.Select(x => x.ProductName));
            Assert.False(step.SkipThisStep);
        }
    }
}
