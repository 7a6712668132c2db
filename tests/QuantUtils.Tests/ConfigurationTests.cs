/*
 * Tests AppConfiguration and the config classes against a throwaway copy of this assembly with a
 * generated config file beside it. The constructor gives each test its own temp directory, copies
 * the assembly there under a random name and writes the XML below as that path plus ".config".
 * Each test then calls AppConfiguration.Initialize on the copy. Dispose calls Cleanup only if some
 * local configuration is loaded, then deletes the directory. AppConfiguration keeps static state,
 * so the order of calls matters: Initialize, then the reads or writes, then Cleanup.
 */
using System;
using System.Configuration;
using System.IO;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    /// <summary>
    /// AppConfiguration keeps static state: its tests and the settings tests share one collection.
    /// </summary>
    [CollectionDefinition("AppConfiguration")]
    public class AppConfigurationCollection
    {
    }

    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so one test's Initialize or Cleanup
    /// cannot swap the static configuration while another test is reading it.
    /// </summary>
    [Collection("AppConfiguration")]
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// The sections are AppSettingsSection entries in the AppLogic group, and
        /// MachineToLocalUser lets a local user file define them too, which the user-save test
        /// relies on. Multiplier holds the unparsable "abc" so the tests can check that typed reads
        /// fall back to their defaults.
        /// </summary>
        private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""AppLogic"">
      <section name=""CurveFit"" type=""System.Configuration.AppSettingsSection, System.Configuration.ConfigurationManager"" allowExeDefinition=""MachineToLocalUser"" />
      <section name=""DataAccess"" type=""System.Configuration.AppSettingsSection, System.Configuration.ConfigurationManager"" allowExeDefinition=""MachineToLocalUser"" />
      <section name=""ErrorReporting"" type=""System.Configuration.AppSettingsSection, System.Configuration.ConfigurationManager"" allowExeDefinition=""MachineToLocalUser"" />
      <section name=""Quantitation"" type=""System.Configuration.AppSettingsSection, System.Configuration.ConfigurationManager"" allowExeDefinition=""MachineToLocalUser"" />
    </sectionGroup>
  </configSections>
  <AppLogic>
    <CurveFit>
      <add key=""MaxOutlierCount"" value=""5"" />
      <add key=""FitCoeffFormat"" value=""F3"" />
    </CurveFit>
    <DataAccess>
      <add key=""MaxQuantMemoryBytes"" value=""1024"" />
      <add key=""DataAccessMultiplier"" value=""2.5"" />
      <add key=""UseProfileData"" value=""true"" />
    </DataAccess>
    <ErrorReporting>
      <add key=""EmailAddress"" value=""lab@quant.example"" />
    </ErrorReporting>
    <Quantitation>
      <add key=""Multiplier"" value=""abc"" />
      <add key=""PeakFilterMaxPeakCount"" value=""50"" />
    </Quantitation>
  </AppLogic>
</configuration>";

        /// <summary>
        /// Unique per test instance, because xUnit builds a new instance for every test.
        /// </summary>
        private string m_dir;
        /// <summary>
        /// Path of the copied assembly; the config XML is written beside it at this path plus
        /// ".config".
        /// </summary>
        private string m_exe;

        public ConfigurationTests()
        {
            m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            // The random file name keeps one test's files apart from another's.
            m_exe = Path.Combine(m_dir, "Quant" + Guid.NewGuid().ToString("N") + ".dll");
            // Gives Initialize a real assembly file at m_exe.
            File.Copy(typeof(AppConfiguration).Assembly.Location, m_exe);
            File.WriteAllText(m_exe + ".config", Config);
        }

        public void Dispose()
        {
            // Only tests that called Initialize have a local configuration to drop. Leaving one
            // loaded would make the next test's default-only read, such as MaxOutlierCount
            // returning 3, see stale values.
            if (AppConfiguration.GetLocalConfiguration() != null)
                AppConfiguration.Cleanup(false);
            // Recursive, so the copy and its config go together.
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void ValuesOfTheExeConfigAreReadTyped()
        {
            AppConfiguration.Initialize(m_exe);
            AppConfiguration local = AppConfiguration.GetLocalConfiguration();

            // "5" is returned as a short and the default of 3 is ignored. The other reads convert
            // in the same way to the type of their default.
            Assert.Equal((short)5, local.GetValue("AppLogic", "CurveFit", "MaxOutlierCount", (short)3));
            Assert.Equal(1024L, local.GetValue("AppLogic", "DataAccess", "MaxQuantMemoryBytes", 0L));
            Assert.Equal(2.5, local.GetValue("AppLogic", "DataAccess", "DataAccessMultiplier", 0.0));
            Assert.True(local.GetValue("AppLogic", "DataAccess", "UseProfileData", false));
            Assert.Equal("F3", local.GetValue("AppLogic", "CurveFit", "FitCoeffFormat", "F6"));
            // "abc" does not parse as a double, so the 7.0 default comes back instead of an
            // exception.
            Assert.Equal(7.0, local.GetValue("AppLogic", "Quantitation", "Multiplier", 7.0));
            Assert.Equal((short)9, local.GetValue("AppLogic", "Quantitation", "Absent", (short)9));
        }

        [Fact]
        public void UserValueSavedIsReadBackAfterNewInitialize()
        {
            AppConfiguration.Initialize(m_exe);
            AppConfiguration user = AppConfiguration.GetUserConfiguration();
            // The user config file is kept outside m_dir, so Dispose would not remove it; the
            // finally block deletes its directory.
            string userDir = Path.GetDirectoryName(user.Location);
            try
            {
                user.SetString("AppLogic", "CurveFit", "FitCoeffFormat", "E2");
                AppConfiguration.Save();
                // Cleanup(false) drops the static state, so the following Initialize reads the
                // saved files from disk again.
                AppConfiguration.Cleanup(false);

                AppConfiguration.Initialize(m_exe);
                Assert.Equal("E2", AppConfiguration.GetUserConfiguration().GetString("AppLogic", "CurveFit", "FitCoeffFormat"));
                // The user value E2 does not leak into the exe-level config, which still reads F3.
                Assert.Equal("F3", AppConfiguration.GetLocalConfiguration().GetString("AppLogic", "CurveFit", "FitCoeffFormat"));
            }
            finally
            {
                Directory.Delete(userDir, true);
            }
        }

        [Fact]
        public void SettingsAndSectionsAreSetReplacedAndRemoved()
        {
            AppConfiguration.Initialize(m_exe);
            AppConfiguration local = AppConfiguration.GetLocalConfiguration();

            // An unknown section gives null rather than an exception.
            Assert.Null(local.GetString("AppLogic", "NoSuchSection", "Key"));
            local.SetString("Extra", "Key", "1");
            // The group-less (section, key) overload replaces an existing key instead of adding a
            // duplicate.
            local.SetString("Extra", "Key", "2");
            Assert.Equal("2", local.GetString("Extra", "Key"));
            local.RemoveString("Extra", "Key");
            Assert.Null(local.GetString("Extra", "Key"));

            AppSettingsSection section = new AppSettingsSection();
            section.Settings.Add("Name", "Value");
            local.SetSection("AppLogic", "Custom", section);
            Assert.Equal("Value", local.GetString("AppLogic", "Custom", "Name"));
            // SetSection stores the caller's own object, so later edits to section are seen
            // through GetSection.
            Assert.Same(section, local.GetSection("AppLogic", "Custom"));
        }

        [Fact]
        public void ConfigClassesGiveConfiguredValuesOrTheirDefaults()
        {
            // Before Initialize, the config class returns its built-in default, 3, not the file's
            // 5.
            Assert.Equal((short)3, CurveFitConfig.MaxOutlierCount);

            AppConfiguration.Initialize(m_exe);

            Assert.Equal((short)5, CurveFitConfig.MaxOutlierCount);
            Assert.Equal(1024L, DataAccessConfig.MaxQuantMemoryBytes);
            Assert.Equal(2.5, DataAccessConfig.DataAccessMultiplier);
            Assert.True(DataAccessConfig.UseProfileData);
            Assert.Equal("lab@quant.example", ErrorReportConfig.EmailAddress);
            Assert.Equal(50, QuantitationConfig.PeakFilterMaxPeakCount);
            // The file's "abc" is unparsable, so Multiplier stays at its default of 1.0.
            Assert.Equal(1.0, QuantitationConfig.Multiplier);
            // None of these keys is in the XML, so each of them gives its class default.
            Assert.False(QuantitationConfig.QuantitateByHeight);
            Assert.Null(QuantitationConfig.IntegratorParameters);
            Assert.Equal("CustomExpressions.dll", CustomConfig.AssemblyName);
            Assert.Equal("MRM", MethodSetupConfig.ScanMode);
            Assert.Equal(20.0, OutlierConfig.QualifierRatioUncertainty);
            Assert.Null(SerialDilutionConfig.DilutionPattern);
        }
    }
}
