/*
 * Checks that hardware configurations are read back from the configuration file: the default one
 * that TestSetup.Start writes, and the shipped file copied over it. Each test calls Start first so
 * it works on a fresh temporary folder.
 */
using System;
using System.Linq;
using Xunit;
using ZalriLor.Models;
using ZalriLor.Models.Dal;

namespace ZalriLor.Tests
{
    public class HardwareConfigurationTests
    {
        [Fact]
        public void WrittenDefaultReadsBackAsOneConfiguration()
        {
            TestSetup.Start();

            // The default file yields exactly one configuration, with HWID 794 and its variable
            // counts per kind.
            var config = Assert.Single(Global.AllHWConfigs.AllHardwareConfigurations);
            Assert.Equal(794u, config.HWID);
            Assert.Equal(64u, config.NumMaxInstructions);
            Assert.Equal(64, config.Variables.OfType<PhysicalVariable>().Count());
            Assert.Equal(36, config.Variables.OfType<CANVariable>().Count());
            Assert.Equal(2, config.Variables.OfType<TempVariable>().Count());
        }

        [Fact]
        public void LoadHWConfigFromXMLPicksByHWID()
        {
            TestSetup.Start();
            var controller = new IOController();

            controller.LoadHWConfigFromXML(794);

            Assert.Equal("505004 4I/4O", controller.Configuration.Name);
            // An HWID with no matching configuration, here 999, throws.
            Assert.Throws<InvalidOperationException>(() => controller.LoadHWConfigFromXML(999));
        }

        [Fact]
        public void ShippedFileHoldsBothModules()
        {
            TestSetup.Start();
            // Replacing the default file means ReadHWConfigurations sees both modules, in file
            // order 794 then 797.
            TestSetup.CopyShippedFile();

            var configs = MPTXMLReader.ReadHWConfigurations();

            Assert.Equal(new uint[] { 794, 797 }, configs.Select(c => c.HWID));
            Assert.All(configs, c => Assert.True(c.ValidConfiguration));
            Assert.All(configs, c => Assert.Equal(64u, c.NumMaxInstructions));
            // The second configuration is the gold module checked below.
            var gold = configs[1];
            Assert.Equal(128u, gold.SourceAddressMinimum);
            Assert.Equal(131u, gold.SourceAddressMaximum);
            Assert.Equal(new[] { ("250 kbit/s", (byte)0), ("500 kbit/s", (byte)1) },
                gold.SupportedBaudRates.Select(b => (b.DisplayName, b.Value)));
        }
    }
}
