/*
 * Lets the user pick a package folder, finds every launcherConfig.xml beneath it, and shows one
 * tab per config with Install Task and Uninstall Task sub-tabs. On each browse, DirSearch first
 * fills the shared Files list, then GetLauncherConfig reads Files to rebuild ConfigFileList. The
 * old tabs are then replaced with one per ConfigFile, and Files is emptied again. The Ok handler
 * walks the nested tab pages and their controls.
 */
using Velvenor.ZenveVik.App.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using log4net;
using System.Reflection;

namespace PrepareConfig
{
    public partial class PrepareConfigForm : Form
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IConfigManager configManager;

        public string PackageDirectory { get; set; }
        public string LauncherConfigFileName { get; set; }
        /// <summary>
        /// Holds every file path DirSearch found for the current browse; it is filled before
        /// GetLauncherConfig reads it and emptied once the tabs are built.
        /// </summary>
        public List<string> Files { get; set; }

        public string InstallTaskPreRunFile { get; set; }

        public List<string[]> InstallTaskConditionList { get; set; }
        public List<string[]> UninstallTaskConditionList { get; set; }

        public string UninstallTaskPreRunFile { get; set; }

        /// <summary>
        /// Holds one entry per launcherConfig.xml found; it is rebuilt on each browse, and each
        /// entry becomes one top-level tab.
        /// </summary>
        public List<ConfigFile> ConfigFileList { get; set; }

        /// <summary>
        /// The lists start empty, so the handlers can add to and clear them without null checks.
        /// </summary>
        public PrepareConfigForm(IConfigManager configManager)
        {
            InitializeComponent();
            Files = new List<string>();
            InstallTaskConditionList = new List<string[]>();
            UninstallTaskConditionList = new List<string[]>();
            ConfigFileList = new List<ConfigFile>();
        }
        /// <summary>
        /// The tab is titled with DeployFolder, and the nested tab control takes the outer
        /// control's size. Two configs whose folders share a name give two tabs with the same
        /// title.
        /// </summary>
        private void CreateTab(ConfigFile configData)
        {
            TabPage configTabPage = new TabPage();
            configTabPage.Text = configData.DeployFolder;

            TabControl subTabControl = new TabControl();
            subTabControl.Width = this.tabControlPrepareConfig.Width;
            subTabControl.Height = this.tabControlPrepareConfig.Height;

            // Task
            TabPage installTaskTabPage = new TabPage();
            installTaskTabPage.Text = "Install Task";

            TabPage uninstallTaskTabPage = new TabPage();
            uninstallTaskTabPage.Text = "Uninstall Task";

            subTabControl.TabPages.Add(installTaskTabPage);
            subTabControl.TabPages.Add(uninstallTaskTabPage);


            configTabPage.Controls.Add(subTabControl);

            tabControlPrepareConfig.TabPages.Add(configTabPage);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                // Cancel or a blank path leaves the directory, Files and the tabs as they were.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK &&
                    !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                {
                    PackageDirectory = folderBrowserDialog.SelectedPath;
                    textBoxPackageDirectory.Text = PackageDirectory;
                    DirSearch(PackageDirectory);
                    GetLauncherConfig(PackageDirectory);
                    // The tabs of a package chosen before are removed, so only this package's
                    // tabs are shown.
                    tabControlPrepareConfig.TabPages.Clear();
                    foreach (ConfigFile configFile in ConfigFileList)
                    {
                        CreateTab(configFile);
                    }

                    // DirSearch only appends, so without this clear the next browse would also see
                    // this package's paths.
                    Files.Clear();
                }
            }
        }
        /// <summary>
        /// Rebuilds ConfigFileList only from paths already collected in Files, so DirSearch must
        /// run first. The directory argument is not used. A match is a file named
        /// launcherConfig.xml in any letter case.
        /// </summary>
        public void GetLauncherConfig(string directory)
        {
            ConfigFileList.Clear();
            foreach (string file in Files)
            {
                if (Path.GetFileName(file).Equals("launcherConfig.xml", StringComparison.OrdinalIgnoreCase))
                {
                    ConfigFile configFile = new ConfigFile();
                    configFile.FileName = file;

                    configFile.DeployFolder = Directory.GetParent(file).Name;
                    ConfigFileList.Add(configFile);
                }
            }
        }
        /// <summary>
        /// Appends files depth-first, each folder's own files before its subfolders, to the shared
        /// Files list, and returns that same list. If listing fails, a message box shows the error,
        /// and that folder's subfolders are skipped while its siblings are still searched. Files
        /// already added from that folder stay in the list.
        /// </summary>
        private List<string> DirSearch(string searchDir)
        {
            try
            {
                foreach (string file in Directory.GetFiles(searchDir))
                {
                    Files.Add(file);
                }
                foreach (string directory in Directory.GetDirectories(searchDir))
                {
                    DirSearch(directory);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return Files;
        }

        private void SetLanguage()
        {

        }

        private void Save(string directory)
        {

        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The index loop repeats the whole walk once for each top-level tab.
            for (int i = 0; i < tabControlPrepareConfig.TabPages.Count; i++)
            {
                //Detail TabPage
                foreach (TabPage detailTabPage in tabControlPrepareConfig.TabPages)
                {
                    //Install, Uninstall TabControl
                    foreach (TabControl controlTabControl in detailTabPage.Controls)
                    {
                        //Install, Uninstall TabPage
                        foreach (TabPage subTabPage in controlTabControl.Controls)
                        {
                            //Task Control(ListControl, TextBox, Button)
                            foreach (Control taskcontrol in subTabPage.Controls)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// FileName is the full path found by DirSearch; DeployFolder is its parent folder's name,
        /// used as the tab title.
        /// </summary>
        public class ConfigFile
        {
            public string FileName { get; set; }
            public string DeployFolder { get; set; }
        }
    }
}
