using System.IO;
using System.Linq;
using Xunit;
using ZalriLor;
using ZalriLor.Models;

// The tests share Global's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalriLor.Tests
{
    internal static class TestSetup
    {
        /// <summary>
        /// Does what Startup.Main does, against a fresh folder holding the default configuration
        /// file, and makes a new controller on the 505004 configuration the active one.
        /// </summary>
        public static HardwareConfiguration Start()
        {
            Global.HWConfigXMLFolderPath = Directory.CreateTempSubdirectory().FullName;
            Global.WriteHWXML(Path.Combine(Global.HWConfigXMLFolderPath, Global.HWConfigXMLFileName));
            Global.AllHWConfigs.ReadAllConfigurations();
            OperatorHelper.LoadAllOperators();
            Global.ActiveIOController = new IOController() { Configuration = Global.AllHWConfigs.AllHardwareConfigurations[0] };
            return Global.ActiveIOController.Configuration;
        }

        /// <summary>
        /// Puts the shipped configuration file where Startup.Main looks for it.
        /// </summary>
        public static void CopyShippedFile()
        {
            File.Copy(Path.Combine(System.AppContext.BaseDirectory, "HWConfigurations.xml"),
                Path.Combine(Global.HWConfigXMLFolderPath, Global.HWConfigXMLFileName), true);
        }

        public static Operator Op(string DescriptiveKey)
        {
            return Global.Operators.First(p => p.DescriptiveKey == DescriptiveKey);
        }
    }
}
