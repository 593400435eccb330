/*
 * Tests of saving and opening .signal files: the zip round trip through a file, the migration of
 * files from older versions, and data that cannot be opened.
 */
using System.Text;
using JalsaLix.Models.ConfigFile;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using Xunit;
using DeviceLightEffect = JalsaLix.Models.Device.Config.LightEffectEnum;

namespace JalsaLix.Tests
{
    /// <summary>
    /// Saves configs into .signal files and opens them again, from a path or from bytes, then
    /// compares the configurator JSON and the stored device states. Open wraps hand-edited JSON in
    /// a new file and reads it back from the bytes, so the migration run on opening applies to it.
    /// </summary>
    public class SignalFileTests
    {
        private static Config Open(string configuratorJson)
        {
            // The file is written to bytes and a new ConfigFile is built from them, so the test
            // goes through the saved form.
            var file = new ConfigFile();
            file.SetConfiguratorFile(Encoding.UTF8.GetBytes(configuratorJson));
            return new ConfigFile(file.GetBytes()).GetConfiguratorConfig();
        }

        [Fact]
        public void SavedFileOpensAsTheSameConfigWithOneFilePerDeviceState()
        {
            Config config = new SignalTower().GenerateDemo(Device.GetFromVariant(DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN));
            // A new temporary folder for each run.
            string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "saved.signal");

            config.CreateConfigFile().WriteTo(path);
            ConfigFile opened = ConfigFile.ReadFrom(path);

            Assert.Equal(config.Stringify(), opened.GetConfiguratorConfig().Stringify());
            // The device states are stored as state_config_0 to state_config_63, matching the 64
            // exported states.
            Assert.Equal(config.ToDeviceExportConfig().States[63].Stringify(), opened.GetFromString("state_config_63.json"));
            Assert.Null(opened.GetFromString("state_config_64.json"));

            // Saving another config into the opened file replaces its config.
            Config other = new Autoscale().GenerateDemo();
            // Replaces the configurator file inside the opened file, which is then saved and read
            // again.
            opened.SetConfiguratorFile(other.GetBytes());
            Assert.Equal(other.Stringify(), new ConfigFile(opened.GetBytes()).GetConfiguratorConfig().Stringify());
        }

        [Fact]
        public void OldFileIsMigratedOnOpening()
        {
            Config config = new SignalTower().GenerateDemo();
            // Sets a blink effect so that the renamed effect key can be seen to migrate.
            config.GetStages()[0].LightEffectEnum = DeviceLightEffect.BLINK_2_HZ;
            // Older versions wrote the effect under its property name, spans of 0, brightness in
            // percent, and no states.
            string old = config.Stringify()
                .Replace("\"<LightEffectEnum>k__BackingField\"", "\"LightEffectEnum\"")
                .Replace("\"<Span>k__BackingField\":1", "\"<Span>k__BackingField\":0")
                .Replace("\"brightness\":100", "\"brightness\":45")
                .Replace(",\"states\":[]", "");
            // Confirms the last replace really removed the states.
            Assert.DoesNotContain("states", old);

            Config migrated = Open(old);

            Assert.Equal(DeviceLightEffect.BLINK_2_HZ, migrated.GetStages()[0].LightEffectEnum);
            // Span 0 migrates to 1, and brightness 45 in percent migrates to level 50.
            Assert.All(migrated.GetStages(), stage => Assert.Equal((1, 50.0), (stage.Span, stage.GetBrightness())));
            Assert.Empty(migrated.GetStates());
            // A config with no states still exports all 64 device states.
            Assert.Equal(64, migrated.ToDeviceExportConfig().States.Count);
        }

        [Fact]
        public void UnopenableDataGivesNoConfig()
        {
            // Bytes that are not a zip, a file with no configurator JSON, and version 4 JSON all
            // give null.
            Assert.Null(new ConfigFile(Encoding.UTF8.GetBytes("no zip")).GetConfiguratorConfig());
            Assert.Null(new ConfigFile(new ConfigFile().GetBytes()).GetConfiguratorConfig());
            Assert.Null(Open(new Autoscale().GenerateDemo().Stringify().Replace("\"version\":5", "\"version\":4")));
        }
    }
}
