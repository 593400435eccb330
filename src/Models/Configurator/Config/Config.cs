/*
 * Holds one signal-light configuration: the chosen mode and device, eight input pins, and either a
 * list of stages or, in INDIVIDUAL mode, a list of states, all kept as one data contract. GetItems
 * picks the active list by mode, and the pin lookups, pin assignment and free-combination search
 * all work on that list. For output, the mode picks a device config generator, which the simulator
 * and export paths set up differently. CreateConfigFile bundles the serialised configurator JSON
 * with one JSON file per generated device state. Stored bytes go through ParseFromBytes, which
 * renames old keys and backfills fields that older files lack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;
using JalsaLix.Properties;
using DeviceConfig = JalsaLix.Models.Device.Config.Config;
using ConfigGenerator = JalsaLix.Models.Configurator.Config.DeviceConfigGenerator.ConfigGenerator;
using ConfigModeAutoscaleGenerator = JalsaLix.Models.Configurator.Config.DeviceConfigGenerator.ConfigModeAutoscaleGenerator;
using ConfigModeSignalTowerGenerator = JalsaLix.Models.Configurator.Config.DeviceConfigGenerator.ConfigModeSignalTowerGenerator;
using ConfigModeFillingLevelGenerator = JalsaLix.Models.Configurator.Config.DeviceConfigGenerator.ConfigModeFillingLevelGenerator;
using ConfigModeIndividualGenerator = JalsaLix.Models.Configurator.Config.DeviceConfigGenerator.ConfigModeIndividualGenerator;
using Empty = JalsaLix.Models.Configurator.Config.Generators.Empty;

namespace JalsaLix.Models.Configurator.Config
{
    /// <summary>
    /// Only members marked DataMember reach the JSON, so Name and PreviewImage are not stored. Data
    /// contract deserialisation skips constructors and field initialisers, so parsed objects start
    /// without them.
    /// </summary>
    [DataContract]
    public class Config : StagesParentInterface
    {
        /// <summary>
        /// Format version written by the constructor; IsParsable accepts only values above 4.
        /// </summary>
        [DataMember]
        private int version;

        [DataMember] private ModeEnum mode;
        [DataMember] private Device device;

        /// <summary>
        /// Default cap that GetMaximumStages returns for every mode except FILLING_LEVEL.
        /// </summary>
        public const int STAGE_LIMIT = 6;

        [field: DataMember] public SegmentAllocationEnum SegmentAllocationEnum { get; set; }
        [field: DataMember] public bool IsUpsideDown { get; set; }
        [field: DataMember] public bool IsPowerLimitationActive { get; set; }
        public string Name { get; set; }

        public PreviewImage PreviewImage { get; private set; }
        /// <summary>
        /// In INDIVIDUAL mode states is the active list and in every other mode stages is; GetItems
        /// chooses between them.
        /// </summary>
        [DataMember] private List<Stage> stages = new List<Stage>();
        [DataMember] private List<State> states = new List<State>();

        /// <summary>
        /// Eight pins numbered 1 to 8, but a PinCombination holds only six flags, so code that
        /// checks these pins against a combination must leave out pins 7 and 8.
        /// </summary>
        [field: DataMember]
        public List<Pin> Pins { get; } = new List<Pin>();

        public Config(ModeEnum mode, Device device)
        {
            version = 5;
            // The config serves as both owner and stage source of its own preview.
            PreviewImage = new PreviewImage(this, this);

            this.device = device;
            this.mode = mode;

            this.Pins.Add(new Pin(1, Resources.Pin1_Color, Resources.Pin1_Name, ""));
            this.Pins.Add(new Pin(2, Resources.Pin2_Color, Resources.Pin2_Name, ""));
            this.Pins.Add(new Pin(3, Resources.Pin3_Color, Resources.Pin3_Name, ""));
            this.Pins.Add(new Pin(4, Resources.Pin4_Color, Resources.Pin4_Name, ""));
            this.Pins.Add(new Pin(5, Resources.Pin5_Color, Resources.Pin5_Name, ""));
            this.Pins.Add(new Pin(6, Resources.Pin6_Color, Resources.Pin6_Name, ""));
            this.Pins.Add(new Pin(7, Resources.Pin7_Color, Resources.Pin7_Name, ""));
            this.Pins.Add(new Pin(8, Resources.Pin8_Color, Resources.Pin8_Name, ""));
        }

        public bool IsParsable()
        {
            return version > 4;
        }

        public ModeEnum GetMode()
        {
            return this.mode;
        }

        public int GetMinimumStages()
        {
            return 1;
        }

        /// <summary>
        /// In FILLING_LEVEL mode the cap is the device's segment count, so a 9-segment device
        /// allows 9 stages and a 15-segment one 15. Other modes return generalLimit, 6 by default.
        /// </summary>
        public int GetMaximumStages(int generalLimit = Config.STAGE_LIMIT)
        {
            if (this.mode == ModeEnum.FILLING_LEVEL)
            {
                return this.GetDevice().SegmentCount;
            }

            return generalLimit;
        }

        /// <summary>
        /// 64 equals the number of distinct six-pin combinations, integers 0 through 63.
        /// </summary>
        public int GetMaximumStates()
        {
            return 64;
        }

        public List<Stage> GetStages()
        {
            return stages;
        }

        public List<State> GetStates()
        {
            return states;
        }

        public List<ConfigItemInterface> GetItems()
        {
            // ToList builds a new list, so callers can filter or reorder the result without
            // touching the config's own stages or states.
            if (this.GetMode() == ModeEnum.INDIVIDUAL)
            {
                return this.GetStates().ToList<ConfigItemInterface>();
            }

            return this.GetStages().ToList<ConfigItemInterface>();
        }

        public Device GetDevice()
        {
            return this.device;
        }

        public void SetDevice(Device device)
        {
            this.device = device;
        }

        public PinCombination? GetNextFreePinCombination()
        {
            // In AUTOSCALE and SIGNAL_TOWER each stage gets one pin, so the first pin in Pins
            // order with no stage on it is returned as a single-pin combination.
            if (this.GetMode() != ModeEnum.FILLING_LEVEL && this.mode != ModeEnum.INDIVIDUAL)
            {
                // first assign all pins
                foreach (Pin pin in Pins)
                {
                    if (this.GetStageFromPin(pin.Number) == null)
                    {
                        return PinCombination.CreateFrom(pin.Number);
                    }
                }

                return null;
            }

            // second assign all pin combinations
            foreach (PinCombination pinCombination in PinCombination.GetAll())
            {
                // GetAll yields combinations in ascending integer order, so this returns the
                // lowest unused nonzero value. With items on 1 and 2 it returns 3, which is pins 1
                // and 2 together. Zero, no pin active, is skipped here.
                if (pinCombination.GetInteger() != 0 && this.GetItemsFromPinCombination(pinCombination).Count == 0)
                {
                    return pinCombination;
                }
            }

            // Only INDIVIDUAL mode falls back to the all-off combination, and only after all 63
            // nonzero ones are taken.
            if (this.mode == ModeEnum.INDIVIDUAL &&
                this.GetItemsFromPinCombination(new PinCombination(false, false, false, false, false, false)).Count == 0)
            {
                return new PinCombination(false, false, false, false, false, false);
            }

            return null;
        }

        /// <summary>
        /// Search for the stage which has the same pinCombination activated as the given number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns>null or the stage the pin is assigned to</returns>
        public Stage? GetStageFromPin(int number)
        {
            // Refuses INDIVIDUAL and FILLING_LEVEL, the modes in which GetNextFreePinCombination
            // hands out multi-pin combinations.
            if (this.mode == ModeEnum.INDIVIDUAL || this.mode == ModeEnum.FILLING_LEVEL)
            {
                throw new Exception("Unsupported mode");
            }

            foreach (Stage stage in this.stages)
            {
                // Matching uses the first active pin of each stage, so a stage with pins 2 and 4
                // matches number 2 only; the first matching stage wins.
                if (number == stage.PinCombination.GetActiveNumber())
                {
                    return stage;
                }
            }

            return null;
        }

        private Stage? GetStageFromPinCombination(PinCombination pinCombination)
        {
            if (this.mode == ModeEnum.INDIVIDUAL)
            {
                throw new Exception("Unsupported mode");
            }

            List<Stage> stages = this.GetStagesFromPinCombination(pinCombination);

            // Several stages can share a combination; only the first in list order is returned.
            if (stages.Count > 0)
            {
                return stages[0];
            }

            return null;
        }

        private List<Stage> GetStagesFromPinCombination(PinCombination pinCombination)
        {
            // In INDIVIDUAL mode GetItems returns states, so the cast to Stage below would fail;
            // the guard throws before it runs.
            if (this.mode == ModeEnum.INDIVIDUAL)
            {
                throw new Exception("Unsupported mode");
            }

            return this.GetItemsFromPinCombination(pinCombination).Select(x => (Stage)x).ToList();
        }

        /// <summary>
        /// Return with all items with the pin combination
        /// </summary>
        public List<ConfigItemInterface> GetItemsFromPinCombination(PinCombination pinCombination)
        {
            // Items match when their six flags give the same integer, so equal combinations match
            // even as distinct objects.
            return this.GetItems().Where(item => item.PinCombination.Compare(pinCombination)).ToList();
        }

        /// <summary>
        /// Return with all used pins by the stages
        /// </summary>
        /// <returns></returns>
        public List<Pin> GetUsedPins()
        {
            List<Pin> usedPins = new List<Pin>();

            foreach (ConfigItemInterface configItem in this.GetItems())
            {

                // Skip the sound and flash pins by the "GetRange(0, Pins.Count-2)"
                foreach (Pin pin in configItem.PinCombination.GetActivePins(this.Pins.GetRange(0, this.Pins.Count - 2)))
                {
                    // Pin has no equality override here, so Contains relies on the shared
                    // instances taken from Pins; each pin appears once, in order of first use.
                    if (!usedPins.Contains(pin))
                    {
                        usedPins.Add(pin);
                    }
                }
            }

            return usedPins;
        }

        public void AssignPin(Stage stage, int pinNumber)
        {
            // If there is an already a stage with the pin assigned, the pin of current stage gets switched with that stage.
            switch (this.mode)
            {
                case ModeEnum.INDIVIDUAL:
                case ModeEnum.FILLING_LEVEL:
                    throw new Exception("Unsupported mode");
            }

            // The current owner of pinNumber is looked up before the stage is changed, or the
            // lookup could find the stage itself. Example: with A on pin 2 and B on pin 3,
            // AssignPin(A, 3) leaves A on pin 3 and B on A's former pin-2 combination.
            Stage? fromStage = this.GetStageFromPin(pinNumber);
            PinCombination currentPinCombination = stage.PinCombination;

            stage.PinCombination = PinCombination.CreateFrom(pinNumber);

            // If the stage already held pinNumber, fromStage is the stage itself and gets back an
            // equal combination, so nothing changes.
            if (fromStage != null)
            {
                fromStage.PinCombination = currentPinCombination;
            }
        }

        public ConfigGenerator GetDeviceConfigGenerator()
        {
            ConfigGenerator? generator = null;
            // Each mode gets its own generator, built around this config; a ModeEnum value with no
            // case here leaves the result null.
            switch (mode)
            {
                case ModeEnum.AUTOSCALE:
                    generator = new ConfigModeAutoscaleGenerator(this);
                    break;
                case ModeEnum.SIGNAL_TOWER:
                    generator = new ConfigModeSignalTowerGenerator(this);
                    break;
                case ModeEnum.FILLING_LEVEL:
                    generator = new ConfigModeFillingLevelGenerator(this);
                    break;
                case ModeEnum.INDIVIDUAL:
                    generator = new ConfigModeIndividualGenerator(this);
                    break;
            }

            return generator!;
        }

        public DeviceConfig ToDeviceSimulatorConfig(bool showAllStates = false, PinCombination? pinCombination = null, bool animateLightEffects = true)
        {
            // Simulator output drops empty states and can be narrowed to one pin combination. The
            // power-limitation and upside-down flags are not set here, so the generator keeps
            // whatever values it holds for them.
            ConfigGenerator deviceConfigGenerator = this.GetDeviceConfigGenerator();
            deviceConfigGenerator.ShowAllStates = showAllStates;
            deviceConfigGenerator.IgnoreEmptyStates = true;
            deviceConfigGenerator.PinCombination = pinCombination;
            deviceConfigGenerator.AnimateLightEffects = animateLightEffects;
            return deviceConfigGenerator.Generate();
        }

        public DeviceConfig ToDeviceExportConfig()
        {
            // Export keeps every state, including empty ones, and passes on the stored
            // power-limitation and orientation flags.
            ConfigGenerator deviceConfigGenerator = this.GetDeviceConfigGenerator();
            deviceConfigGenerator.ShowAllStates = true;
            deviceConfigGenerator.IgnoreEmptyStates = false;
            deviceConfigGenerator.IsPowerLimitationActive = this.IsPowerLimitationActive;
            deviceConfigGenerator.IsUpsideDown = this.IsUpsideDown;
            return deviceConfigGenerator.Generate();
        }

        public string Stringify()
        {
            // GetBytes, IsDefaultConfig and Duplicate all build on this JSON text.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Config));
            return JSON.Stringify(serializer, this);
        }

        public byte[] GetBytes()
        {
            return Encoding.UTF8.GetBytes(Stringify());
        }

        public static Config Parse(string json)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Config));
            Config config = (Config)JSON.Parse(serializer, json);

            // DO NOT REMOVE: Needed for migration process
            if (config.PreviewImage == null)
            {
                // Deserialisation does not run the constructor, so every parsed config arrives
                // without a preview and gets one here, with the config as owner and parent.
                config.PreviewImage = new PreviewImage(config, config);
            }

            return config;
        }

        /// <summary>
        /// Decodes UTF-8 and replaces every quoted LightEffectEnum string with the backing-field
        /// name that a field-targeted DataMember on an auto property is stored under. It then
        /// parses and backfills the values that older files lack.
        /// </summary>
        public static Config ParseFromBytes(byte[] data)
        {
            // workaround for dotnet 5 > 6
            Config config = Config.Parse(Encoding.UTF8.GetString(data)
                .Replace("\"LightEffectEnum\"", "\"<LightEffectEnum>k__BackingField\""));

            // A file without a states member leaves this list null, because field initialisers do
            // not run during deserialisation.
            if (config.states == null)
            {
                config.states = new List<State>();
            }


            // Backfill
            foreach (Stage stage in config.stages)
            {
                // This migration rule is needed because of a false default value in a older version of the configurator.
                if (stage.Span == 0)
                {
                    stage.Span = 1;
                }

                // This migration rule is needed because there are new states in the Brightness enum.
                if (Brightness.GetLevels().IndexOf((int)stage.GetBrightness()) == -1)
                {
                    stage.SetBrightness(Brightness.GetMigratedLevel(stage.GetBrightness()));
                }
            }

            foreach (State state in config.states)
            {
                // States get only the Span backfill, not the brightness migration that stages get.
                if (state.Span == 0)
                {
                    state.Span = 1;
                }
            }

            return config;
        }

        public ConfigFile.ConfigFile CreateConfigFile()
        {
            ConfigFile.ConfigFile configFile = new ConfigFile.ConfigFile();
            // The configurator JSON comes first. Each generated device state follows as
            // state_config_0.json, state_config_1.json and so on, in generator order.
            configFile.SetConfiguratorFile(this.GetBytes());

            var states = this.ToDeviceExportConfig().States;
            for (var i = 0; i < states.Count; i++)
            {
                configFile.SetFromString("state_config_" + i + ".json", states[i].Stringify());
            }

            return configFile;
        }

        public bool IsDefaultConfig()
        {
            Empty generator = new Empty();
            // Compares the JSON text with the demo config that the Empty generator builds for the
            // same device; any stored difference, even a changed pin color, makes this false.
            return generator.GenerateDemo(this.device).Stringify().Equals(this.Stringify());
        }

        public Config Duplicate()
        {
            // Round-tripping through bytes gives the copy its own lists and runs the same key
            // rename and backfills as loading a file.
            Config config = Config.ParseFromBytes(GetBytes());

            if (this.PreviewImage != null)
            {
                // The copy reuses the cached bitmap and hash instead of starting with no image.
                config.PreviewImage = this.PreviewImage.Duplicate();
            }
            else
            {
                config.PreviewImage = new PreviewImage(this, this);
            }

            return config;
        }

        public List<Sound> GetUsedSounds()
        {
            // Sounds come only from stages, and only when the device has sound. Each sound appears
            // once, in order of first use, and idents with no default sound are skipped.
            List<Sound> sounds = new List<Sound>();

            // Add sound definition (sirene or buzzer)
            if (this.GetDevice().HasSound)
            {
                foreach (Stage stage in this.GetStages())
                {
                    if (stage.SoundIdent != null)
                    {
                        Sound? sound = Sound.GetDefaultFromIdent(stage.SoundIdent);

                        if (sound != null && !sounds.Contains(sound))
                        {
                            sounds.Add(sound);
                        }
                    }
                }
            }

            return sounds;
        }

        public PinCombination GetPreviewPinCombination()
        {
            return null;
        }

        public PreviewImage GetPreviewImageFromState(State state)
        {
            // Each state lazily gets its own preview, with this config as owner and the state as
            // stage source.
            if (state.PreviewImage == null)
            {
                state.PreviewImage = new PreviewImage(this, state);
            }

            return state.PreviewImage;
        }

        public State GetStateByName(string name)
        {
            // Exact, case-sensitive name match; returns the first matching state, or null when
            // none matches.
            foreach (State state in this.GetStates())
            {
                if (state.Name == name)
                {
                    return state;
                }
            }

            return null;
        }
    }
}
