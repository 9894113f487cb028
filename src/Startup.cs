/*
 * Entry point: it makes sure the configuration folder exists and exits with a warning when the
 * hardware configuration file is missing. Otherwise it loads the configurations and operators
 * before the WPF application starts.
 */
using System;
using System.IO;
using System.Windows;

namespace ZalriLor
{
    class Startup
    {
        [STAThread]
        static void Main()
        {
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Global.HWConfigXMLFolderPath);

            if (!File.Exists(Path.Combine(Global.HWConfigXMLFolderPath, Global.HWConfigXMLFileName)))
            {
                MessageBox.Show("No hardware configurations found! I'm going to close now...", "Yikes!", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            //load the hardware configs
            Global.AllHWConfigs.ReadAllConfigurations();

            //load the ops
            ZalriLor.Models.OperatorHelper.LoadAllOperators();


            var application = new App();
            application.InitializeComponent();
            application.Run();
        }
    }
}
