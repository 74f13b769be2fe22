/*
 * These tests check ConfigurationManager.LoadConfig against the config file that TestSupport.Reset
 * copies into the output directory. One test reads the shipped values and shows the proxy
 * selection following ConnectionType. The other removes each required element in turn and expects
 * loading to fail.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    public class StartTests
    {
        /// <summary>
        /// This is the path Reset overwrites, so edits here affect only the current test.
        /// </summary>
        private static string ConfigFile { get { return Path.Combine(TestSupport.OutputDirectory, "MatrixMobileAdHocConsol.exe.config"); } }

        [Fact]
        public void LoadConfigReadsTheShippedFileAndSelectsItsConnection()
        {
            TestSupport.Reset();
            ConfigurationManager.LoadConfig();

            Assert.Null(ConfigurationManager.BusinessUnitId);
            Assert.Null(ConfigurationManager.CustomerId);
            Assert.Equal("", ConfigurationManager.LocationAlias);
            Assert.Equal(30, ConfigurationManager.RemoteHostTimeout);
            Assert.Equal("Intranet", ConfigurationManager.ConnectionType);
            Assert.Equal(3, ConfigurationManager.ProxyConfigurations.Length);
            // With ConnectionType "Intranet" the first proxy configuration is the one selected.
            Assert.Same(ConfigurationManager.ProxyConfigurations[0], ConfigurationManager.SelectedProxyConfiguration);
            Assert.Contains("localhost", ConfigurationManager.SelectedProxyConfiguration.FreightStagingProxyURL);

            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigFile);
            // After rewriting ConnectionType and reloading, the proxy configuration named
            // "Extranet" is selected.
            doc.GetElementsByTagName("ConnectionType")[0].InnerText = "Extranet";
            doc.Save(ConfigFile);
            ConfigurationManager.LoadConfig();
            Assert.Equal("Extranet", ConfigurationManager.SelectedProxyConfiguration.Name);
        }

        [Theory]
        [InlineData("RemoteHostTimeout")]
        [InlineData("FailScanWaveFile")]
        [InlineData("ProxyConfigurations")]
        public void LoadConfigRefusesAFileMissingARequiredElement(string element)
        {
            // Reset restores a full file, since an earlier test may have rewritten it.
            TestSupport.Reset();
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigFile);
            XmlNode node = doc.GetElementsByTagName(element)[0];
            node.ParentNode.RemoveChild(node);
            doc.Save(ConfigFile);

            Assert.Throws<ApplicationException>(() => ConfigurationManager.LoadConfig());
        }
    }
}
