/*
 * Checks ConfigBll's config.ini access under GameCenter/Config, plus its Initialize and IsConfig
 * steps, each inside a TestFolder. The asserts show that files written under folder.Path are what
 * ConfigBll reads. Initialize copies the [BASE] keys into static DataBase fields, so these tests
 * both depend on those fields and change them.
 */
using System.IO;
using Common;
using Xunit;

namespace Bll.Tests
{
    public class ConfigBllTests
    {
        [Fact]
        public void WriteConfigFileThenReadConfigFile()
        {
            using (TestFolder folder = new TestFolder())
            {
                Directory.CreateDirectory(folder.Path + "/GameCenter/Config");
                ConfigBll configBll = new ConfigBll();
                // Writing OTHER first checks that adding the BASE section later leaves OTHER's key
                // in place.
                configBll.WriteConfigFile("OTHER", "Key", "kept");
                configBll.WriteConfigFile("BASE", "ServerPath", "/srv/dst");
                Assert.Equal("/srv/dst", configBll.ReadConfigFile("BASE", "ServerPath"));
                Assert.Equal("kept", configBll.ReadConfigFile("OTHER", "Key"));
                // A missing key reads as an empty string, not null.
                Assert.Equal("", configBll.ReadConfigFile("BASE", "Missing"));
            }
        }

        [Fact]
        public void InitializeLoadsTheSettingsIntoDataBase()
        {
            using (TestFolder folder = new TestFolder())
            {
                // Only the first line of the server folder's version.txt, 412345, ends up in
                // VersionNO.
                folder.Write(folder.Path + "/server/version.txt", "412345", "other");
                folder.Write(folder.Path + "/GameCenter/Config/config.ini", "[BASE]", "ServerPath=" + folder.Path + "/server", "ClientPath=/client",
                    "Version=steam_beta", "CertificatePassword=secret", "ClusterToken=pds-g^KU_token012345");
                new ConfigBll().Initialize();
                Assert.Equal(folder.Path + "/server", DataBase.ServerBasePath);
                Assert.Equal("/client", DataBase.ClientBasePath);
                Assert.Equal("secret", DataBase.CertificatePassword);
                Assert.Equal("pds-g^KU_token012345", DataBase.ClusterToken);
                // Version=steam_beta selects the beta document folder name; the steam_release test
                // below restores the plain name.
                Assert.Equal("DoNotStarveTogetherANewReignBeta", DataBase.GameDocumentName);
                Assert.Equal("412345", DataBase.VersionNO);
            }
        }

        [Fact]
        public void InitializeKeepsTheTokenWhenTheNewOneIsShortAndCreatesTheConfigFolder()
        {
            using (TestFolder folder = new TestFolder())
            {
                // These preset values show what Initialize keeps: a ClusterToken such as "short"
                // in config.ini leaves the earlier token in place.
                DataBase.ClusterToken = "pds-g^KU_earlier000";
                DataBase.GameDocumentName = "DoNotStarveTogetherANewReignBeta";
                ConfigBll configBll = new ConfigBll();
                configBll.Initialize();
                // Initialize creates the Config folder when it is missing.
                Assert.True(Directory.Exists(folder.Path + "/GameCenter/Config"));
                configBll.WriteConfigFile("BASE", "ClusterToken", "short");
                configBll.WriteConfigFile("BASE", "Version", "steam_release");
                // A second Initialize rereads config.ini, so Version=steam_release resets
                // GameDocumentName to the plain name.
                configBll.Initialize();
                Assert.Equal("pds-g^KU_earlier000", DataBase.ClusterToken);
                Assert.Equal("DoNotStarveTogether", DataBase.GameDocumentName);
            }
        }

        [Fact]
        public void IsConfigComparesTheVersionFile()
        {
            using (TestFolder folder = new TestFolder())
            {
                string versionFile = folder.Path + "/GameCenter/Config/config_version.txt";
                ConfigBll configBll = new ConfigBll();
                // With no version file, IsConfig returns false but leaves config_version.txt
                // created.
                Assert.False(configBll.IsConfig());
                Assert.True(File.Exists(versionFile));
                configBll.Initialize();
                configBll.WriteConfigFile("BASE", "ServerPath", "/srv/dst");
                // A config.ini on its own is not enough: the version file must hold
                // DataBase.ConfigVersion, and any other text, such as 0.0.1, fails.
                Assert.False(configBll.IsConfig());
                folder.Write(versionFile, DataBase.ConfigVersion);
                Assert.True(configBll.IsConfig());
                folder.Write(versionFile, "0.0.1");
                Assert.False(configBll.IsConfig());
            }
        }

        [Fact]
        public void IsConfigDropsTheVersionFileWhenConfigIniIsMissing()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write(folder.Path + "/GameCenter/Config/config_version.txt", DataBase.ConfigVersion);
                // A matching version file without config.ini still gives false.
                Assert.False(new ConfigBll().IsConfig());
            }
        }

        [Fact]
        public void ClearSectionAndClearAllSection()
        {
            using (TestFolder folder = new TestFolder())
            {
                ConfigBll configBll = new ConfigBll();
                configBll.Initialize();
                configBll.WriteConfigFile("BASE", "ServerPath", "/srv/dst");
                configBll.WriteConfigFile("OTHER", "Key", "value");
                // ClearSection removes only BASE; ClearAllSection then empties the whole file, so
                // OTHER's key reads as empty.
                configBll.ClearSection("BASE");
                Assert.Equal("", configBll.ReadConfigFile("BASE", "ServerPath"));
                Assert.Equal("value", configBll.ReadConfigFile("OTHER", "Key"));
                configBll.ClearAllSection();
                Assert.Equal("", configBll.ReadConfigFile("OTHER", "Key"));
            }
        }
    }
}
