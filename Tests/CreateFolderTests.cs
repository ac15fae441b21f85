/*
 * Tests creating product folders, running a site's post-creation command, and checking folder
 * names and input. Each test gets its own temporary root holding a documentation file and a
 * physical deploy template. It writes a config whose single site points its dev and deploy
 * directories under that root, and loads it with ConfigManager. The tests drive
 * ApplicationStructureHelper, replay the site command through AppEnvironment and CommandExecutor,
 * and work CreateFolderForm's controls by name. Dispose deletes the whole root, so no test sees
 * another's files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.CreateFolder;
using Velvenor.ZenveVik.App.ProcessExecution;
using Xunit;

namespace Tests
{
    public class CreateFolderTests : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no dashes) is taken per instance, and xunit makes
        /// a new instance for each test, so every test gets a separate tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "zenvevik-tests-" + Guid.NewGuid().ToString("N"));

        public CreateFolderTests()
        {
            // Only a Physical template folder exists, and the written config names no virtual
            // template.
            Directory.CreateDirectory(Path.Combine(root, "templates", "Physical"));
            File.WriteAllText(Path.Combine(root, "templates", "Physical", "Deploy.cmd"), "x");
            File.WriteAllText(Path.Combine(root, "Doc.txt"), "x");
        }

        public void Dispose()
        {
            // The recursive delete also removes the dev and deploy trees and any out.txt written
            // by a site command.
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The command text becomes the site's inner XML, so an empty string gives a site with no
        /// CommandAfterFolderCreated element. Root is joined to the paths with '/', and the tests
        /// compare these with Path.Combine results and run /bin/sh, so they rely on '/' being the
        /// directory separator.
        /// </summary>
        private IConfigManager WriteConfig(string command)
        {
            string file = Path.Combine(root, "config.xml");
            File.WriteAllText(file, string.Format(@"<ZenveVikApp>
  <DocumentationTemplate>{0}/Doc.txt</DocumentationTemplate>
  <DeployTemplatePhysical>{0}/templates/Physical</DeployTemplatePhysical>
  <SccmSites><SccmSite DisplayName='Test' DevelopmentDirectory='{0}/dev' DeploymentDirectory='{0}/deploy'>{1}</SccmSite></SccmSites>
</ZenveVikApp>", root, command));
            return new ConfigManager(file);
        }

        /// <summary>
        /// Runs the site's command as CreateFolderForm.ExecuteCommandIfExists sets it up.
        /// </summary>
        private static void RunCommandAfterFolderCreated(SccmSiteInfo site, ProductInfo product)
        {
            IAppEnvironment env = new AppEnvironment();
            env.SetEnvironmentVariable(AppEnvVarName.Manufacturer, product.Manufacturer);
            env.SetEnvironmentVariable(AppEnvVarName.ProductName, product.ProductName);
            env.SetEnvironmentVariable(AppEnvVarName.Version, product.ProductVersion);
            env.SetEnvironmentVariable(AppEnvVarName.PackageVersion, product.PackageVersion);
            // The path is site directory, then manufacturer, then the four product fields joined
            // with '_'. For Acme, Tool, 1.0, 001 and dev directory root/dev this gives
            // root/dev/Acme/Acme_Tool_1.0_001, the folder Create makes.
            env.SetEnvironmentVariable(AppEnvVarName.SourcePath, Path.Combine(Path.Combine(site.DevelopmentDirectory, product.Manufacturer), product.Join('_')));
            env.SetEnvironmentVariable(AppEnvVarName.DestinationPath, Path.Combine(Path.Combine(site.DeploymentDirectory, product.Manufacturer), product.Join('_')));
            // The placeholders in the command are filled from env.
            // FailingSiteCommandThrowsAfterFoldersWereMade expects an exception here when the exit
            // code is not among the success codes.
            new CommandExecutor().ExecuteCustomCommand(site.CommandAfterFolderCreated, env);
        }

        [Fact]
        public void CreateMakesFoldersWithTemplatesAndRunsSiteCommand()
        {
            // The command writes the expanded %Version%, %SourcePath% and %DestinationPath% to
            // out.txt, so the file shows what each placeholder became.
            var config = WriteConfig(string.Format("<CommandAfterFolderCreated FileName='/bin/sh' Arguments='-c \"echo %Version% %SourcePath% %DestinationPath% > {0}/out.txt\"' />", root));
            var site = config.SccmSites.Single();
            var product = new ProductInfo("Acme", "Tool", "1.0", "001");
            // An empty fourth argument is left out of the folder name (Msi_ML_X86), while "Full"
            // goes between language and architecture (Script_DE_Full_X64), as asserted below.
            var types = new[] { new DeploymentTypeInfo(InstallationType.Msi, "ML", Architecture.X86, ""), new DeploymentTypeInfo(InstallationType.Script, "DE", Architecture.X64, "Full") };

            var created = ApplicationStructureHelper.Create(site.DevelopmentDirectory, product, types, config.DocumentationTemplate, config.DeployTemplatePhysical, config.DeployTemplateVirtual).ToList();
            RunCommandAfterFolderCreated(site, product);

            string productDir = Path.Combine(root, "dev", "Acme", "Acme_Tool_1.0_001");
            // Create yields the product folder first, then one folder per deployment type in the
            // order given.
            Assert.Equal(new[] { productDir, Path.Combine(productDir, "Msi_ML_X86"), Path.Combine(productDir, "Script_DE_Full_X64") }, created);
            Assert.True(File.Exists(Path.Combine(productDir, "Doc.txt")));
            Assert.True(File.Exists(Path.Combine(productDir, "Script_DE_Full_X64", "Deploy.cmd")));
            // Trim drops the newline that echo adds.
            Assert.Equal(string.Format("1.0 {0} {1}/deploy/Acme/Acme_Tool_1.0_001", productDir, root), File.ReadAllText(Path.Combine(root, "out.txt")).Trim());
            // A second Create over folders that already exist, with no templates, yields no paths.
            Assert.Empty(ApplicationStructureHelper.Create(site.DevelopmentDirectory, product, types, null, null, null));
        }

        [Fact]
        public void CreateStaysEnabledOnlyWhileDeploymentTypesAreListed()
        {
            // An empty command gives a site without a post-creation command; the form needs only
            // the config to open.
            using (var form = new CreateFolderForm(WriteConfig("")))
            {
                // The form is shown so its controls exist as at run time before they are looked up
                // by name.
                form.Show();
                var list = (ListView)form.Controls.Find("listViewDeploymentTypes", true).Single();
                list.Items.Add("Msi");
                list.Items.Add("Script");
                // All four product boxes get a value, so only the deployment type list decides
                // whether Create is enabled.
                foreach (var name in new[] { "textBoxManufacturer", "textBoxProductName", "textBoxProductVersion", "textBoxPackageVersion" })
                {
                    form.Controls.Find(name, true).Single().Text = "A";
                }
                var create = form.Controls.Find("buttonCreateFolders", true).Single();
                var delete = (Button)form.Controls.Find("buttonDeleteDeployment", true).Single();

                // Deleting the first of two items leaves one and Create stays on; deleting the
                // remaining one empties the list and Create turns off.
                list.Items[0].Selected = true;
                delete.PerformClick();
                Assert.True(create.Enabled);
                list.Items[0].Selected = true;
                delete.PerformClick();
                Assert.False(create.Enabled);
            }
        }

        [Fact]
        public void FailingSiteCommandThrowsAfterFoldersWereMade()
        {
            // Exit code 2 is neither 0 nor 3010, so the command counts as failed.
            var config = WriteConfig("<CommandAfterFolderCreated FileName='/bin/sh' Arguments='-c \"exit 2\"' SuccessExitCodes='0,3010' />");
            var site = config.SccmSites.Single();
            var product = new ProductInfo("Acme", "Tool", "1.0", "001");

            // With no deployment types and no templates, only the product folder is made.
            ApplicationStructureHelper.Create(site.DevelopmentDirectory, product, new DeploymentTypeInfo[0], null, null, null);

            Assert.ThrowsAny<Exception>(() => RunCommandAfterFolderCreated(site, product));
            // The failing command does not remove the folders made before it ran.
            Assert.True(Directory.Exists(Path.Combine(root, "dev", "Acme", "Acme_Tool_1.0_001")));
        }

        [Fact]
        public void FolderNamesParseBackAndOtherFoldersAreLeftOut()
        {
            // One folder follows the Manufacturer_Product_Version_Package pattern and one does
            // not; only the first may come back from ListProductInfos.
            Directory.CreateDirectory(Path.Combine(root, "Acme", "Acme_Tool_2.0_003"));
            Directory.CreateDirectory(Path.Combine(root, "Acme", "Documents"));

            var product = ApplicationStructureHelper.ListProductInfos(root, "Acme").Single();

            // DisplayName joins the same four fields with spaces.
            Assert.Equal("Acme Tool 2.0 003", product.DisplayName);
            // Three fields where four are required fail to parse.
            Assert.Throws<FormatException>(() => ProductInfo.Parse("Acme_Tool_2.0", '_', DateTime.UtcNow));
            // A null fourth argument is left out, so the display name has three words.
            Assert.Equal("Msi DE X86", new DeploymentTypeInfo(InstallationType.Msi, "DE", Architecture.X86, null).DisplayName);
            // A null and an empty fourth argument compare equal, while a different architecture
            // makes the two infos unequal.
            Assert.Equal(new DeploymentTypeInfo(InstallationType.Msi, "DE", Architecture.X86, ""), new DeploymentTypeInfo(InstallationType.Msi, "DE", Architecture.X86, null));
            Assert.NotEqual(new DeploymentTypeInfo(InstallationType.Msi, "DE", Architecture.X86, ""), new DeploymentTypeInfo(InstallationType.Msi, "DE", Architecture.X64, ""));
        }

        [Fact]
        public void InputCheckRefusesSeparatorAndSpaceButPassesControlKeys()
        {
            // '_' joins the fields of folder names and ' ' those of display names, so neither may
            // be typed. Backspace must pass so the user can delete characters.
            Assert.False(InputValidator.IsValidChar('_'));
            Assert.False(InputValidator.IsValidChar(' '));
            Assert.True(InputValidator.IsValidChar('\b'));
            Assert.True(InputValidator.IsValidString("Acme-1.0"));
            // An empty string passes; empty fields are not refused by this check.
            Assert.True(InputValidator.IsValidString(string.Empty));
            Assert.False(InputValidator.IsValidString("Acme_Corp"));
        }
    }
}
