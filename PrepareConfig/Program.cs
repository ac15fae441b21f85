using System;
using System.IO;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;

namespace PrepareConfig
{
    internal static class Program
    {
        /// <summary>
        /// Reads the configuration beside the program and opens the main window with it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var configFile = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenveVikAppConfig.xml"));
            log4net.Config.XmlConfigurator.Configure(configFile);
            IConfigManager configManager = new ConfigManager(configFile.FullName);
            LanguageManager.SetLanguage(configManager.GuiLanguage);

            Application.EnableVisualStyles();
            Application.Run(new PrepareConfigForm(configManager));
        }
    }
}
