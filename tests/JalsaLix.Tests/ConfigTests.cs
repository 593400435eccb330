/*
 * Tests of the configuration jobs: the demo of each generator, the filling-level and individual
 * wizards, the device export (states, segments, sounds, flip, power limitation), pin assignment
 * and free combinations, and duplicating a state under both languages.
 */
using System.Globalization;
using System.Text.Json;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using Xunit;
using DeviceConfig = JalsaLix.Models.Device.Config.Config;
using DeviceLightEffect = JalsaLix.Models.Device.Config.LightEffectEnum;
using DeviceState = JalsaLix.Models.Device.Config.State;

// One test switches the language of the resources, which every new config reads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalsaLix.Tests
{
    /// <summary>
    /// Builds configs from the generators or by hand, exports them to the device form and compares
    /// the exported segments, sounds and pin numbers with fixed text. The helpers turn a config
    /// into a mode-and-pins string and a device state into its raw segment JSON or a letter
    /// pattern, so one assertion checks a whole layout. Each test makes its own configs; only the
    /// language test changes shared state, the resource culture, and it restores that in a finally
    /// block.
    /// </summary>
    public class ConfigTests
    {
        /// <summary>
        /// Raw JSON of an unlit segment exactly as an exported state writes it; Pattern and the
        /// export asserts compare whole strings against it, so key order and spacing must match the
        /// device state's Stringify output.
        /// </summary>
        private const string Dark = "{\"r\":0,\"g\":0,\"b\":0,\"brightness\":0,\"lightEffect\":3}";

        /// <summary>
        /// Calls GetFromVariant on every access; the export tests need this 15-segment variant with
        /// siren for their segment counts and sound checks.
        /// </summary>
        private static Device FifteenWithSiren => Device.GetFromVariant(DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN);

        /// <summary>
        /// Mode and the pin-combination integers of the items, e.g. "AUTOSCALE 1,2,4".
        /// </summary>
        private static string Describe(Config config)
        {
            // Pin n shows as 2^(n-1) in these integers, as the AssignPin test bears out, so a demo
            // on pins 1, 2 and 3 reads "1,2,4".
            return config.GetMode() + " " + string.Join(",", config.GetItems().Select(item => item.PinCombination.GetInteger()));
        }

        private static string[] Segments(DeviceState state)
        {
            // Each element of the state's "Segments" array comes back as raw text, so segments
            // compare as exact strings with Dark and the expected lit values.
            return JsonDocument.Parse(state.Stringify()).RootElement.GetProperty("Segments").EnumerateArray().Select(segment => segment.GetRawText()).ToArray();
        }

        /// <summary>
        /// One letter per segment, the same letter for equal segments, "." for dark ones.
        /// </summary>
        private static string Pattern(DeviceState state)
        {
            // letters holds the distinct non-dark segments in order of first appearance; a
            // segment's letter is its index in this list.
            var letters = new List<string>();
            string pattern = "";
            foreach (string segment in Segments(state))
            {
                // Dark segments never get a letter, so the first lit segment is always A even
                // after a run of dark ones.
                if (segment != Dark && !letters.Contains(segment))
                {
                    letters.Add(segment);
                }
                // Example: segments lit1, lit1, lit2, Dark give "AAB."; 'A' plus the index 1 is
                // 'B'.
                pattern += segment == Dark ? '.' : (char)('A' + letters.IndexOf(segment));
            }
            return pattern;
        }

        private static string[] Repeat(string segment, int count)
        {
            return Enumerable.Repeat(segment, count).ToArray();
        }

        [Fact]
        public void EachGeneratorBuildsItsDemo()
        {
            // The demos use the default variant, nine segments without siren.
            Assert.Equal("AUTOSCALE 1,2,4", Describe(new Autoscale().GenerateDemo()));
            // Each demo has three stages on pins 1, 2 and 3.
            Assert.Equal("SIGNAL_TOWER 1,2,4", Describe(new SignalTower().GenerateDemo()));
            // The filling-level demo numbers its nine stages 1 to 9 rather than one pin per stage.
            Assert.Equal("FILLING_LEVEL 1,2,3,4,5,6,7,8,9", Describe(new FillingLevel().GenerateDemo()));
            Assert.Equal("AUTOSCALE 1", Describe(new Empty().GenerateDemo()));
            Assert.True(new Empty().GenerateDemo().IsDefaultConfig());

            Config individual = new Individual().GenerateDemo();
            Assert.Equal("INDIVIDUAL 1", Describe(individual));
            // The single demo state's stages cover all nine segments of the default variant.
            Assert.Equal(9, individual.GetStates()[0].CountStagesSegments());
        }

        [Fact]
        public void FillingLevelWizardStepsFromColor1TowardColor2AndCapsStagesAtSegments()
        {
            // Gradient mode with four stages; the colours step from green toward the second
            // colour.
            var state = new WizardFillingLevelPopupState { AmountOfStages = 4, ColorMode = WizardFillingLevelPopupState.COLOR_MODE_GRADIENT };
            Config config = new FillingLevel().GenerateFromWizard(state);

            Assert.Equal("FILLING_LEVEL 1,2,3,4", Describe(config));
            Color first = config.GetStages()[0].GetColor();
            Color last = config.GetStages()[3].GetColor();
            // The first stage keeps the first colour unchanged.
            Assert.Equal((0, 255, 0), (first.GetRed(), first.GetGreen(), first.GetBlue()));
            // (191, 64, 0) stretched by 255 / 191, which truncates to 254.
            Assert.Equal((254, 85, 0), (last.GetRed(), last.GetGreen(), last.GetBlue()));

            // Asking for 20 stages yields 15, the cap the wizard applies.
            state.AmountOfStages = 20;
            Assert.Equal(15, new FillingLevel().GenerateFromWizard(state).GetStages().Count);
        }

        [Fact]
        public void ExportGivesEveryPinCombinationItsSegmentsAndSound()
        {
            Config config = new SignalTower().GenerateDemo(FifteenWithSiren);
            Stage stage = config.GetStages()[0];
            // Brightness 50 shows in lit as brightness 127 and green 127, which is 255 × 50 / 100
            // truncated; BLINK_2_HZ shows as lightEffect 5.
            stage.SetBrightness(50);
            stage.LightEffectEnum = DeviceLightEffect.BLINK_2_HZ;
            stage.SoundIdent = Sound.IDENT_DEFAULT1;
            string lit = "{\"r\":0,\"g\":127,\"b\":0,\"brightness\":127,\"lightEffect\":5}";

            // Every timed length must repeat once per second of its length; GetIds also yields
            // ENDLESS, which is not in this map and takes the other branch, so a new timed length
            // needs an entry here or the lookup throws KeyNotFoundException.
            var repeats = new Dictionary<SoundLengthEnum, int>
            {
                [SoundLengthEnum.SEC_2] = 2, [SoundLengthEnum.SEC_5] = 5, [SoundLengthEnum.SEC_10] = 10,
                [SoundLengthEnum.SEC_20] = 20, [SoundLengthEnum.SEC_30] = 30, [SoundLengthEnum.SEC_60] = 60,
            };
            foreach (SoundLengthEnum length in SoundLength.GetIds())
            {
                stage.SoundLengthEnum = length;
                // The export is rebuilt on each pass because the sound length has just changed.
                List<DeviceState> states = config.ToDeviceExportConfig().States;

                // 64 states, one per combination of six pins, including the combination with none.
                Assert.Equal(64, states.Count);
                // State 1 is pin 1 alone: the first of three stages lights the first 5 of 15.
                Assert.Equal(Repeat(lit, 5).Concat(Repeat(Dark, 10)), Segments(states[1]));
                // A timed default tone alternates with Frequency1 + 1 and repeats once a second;
                // an endless one stays permanent.
                string sound = length == SoundLengthEnum.ENDLESS
                    ? "\"Sound\":{\"mode\":3,\"volume\":1,\"frequency01\":2700,\"frequency02\":0,\"frequency03\":0,\"repeatCount\":0,"
                    : "\"Sound\":{\"mode\":7,\"volume\":1,\"frequency01\":2700,\"frequency02\":2701,\"frequency03\":10,\"repeatCount\":" + repeats[length] + ",";
                Assert.Contains(sound, states[1].Stringify());
                // State 2 is pin 2 alone; its stage has no sound, which exports as mode 2 with
                // volume 0.
                Assert.Contains("\"Sound\":{\"mode\":2,\"volume\":0,", states[2].Stringify());
            }

            // The device configuration reads back as it was written.
            string json = config.ToDeviceExportConfig().Stringify();
            // Parsing and stringifying again must give the identical text, so no field is lost or
            // reordered.
            Assert.Equal(json, DeviceConfig.Parse(json).Stringify());
        }

        [Fact]
        public void ExportFlipsSegmentsAndLimitsPower()
        {
            // Same config as the export test, this time flipped and power-limited.
            Config config = new SignalTower().GenerateDemo(FifteenWithSiren);
            config.IsUpsideDown = true;
            config.IsPowerLimitationActive = true;

            string limitedGreen = "{\"r\":0,\"g\":102,\"b\":0,\"brightness\":255,\"lightEffect\":3}";
            // Flipping moves the five lit segments from the start to the end; the limitation shows
            // as green 102 at brightness 255 instead of the unlimited values.
            Assert.Equal(Repeat(Dark, 10).Concat(Repeat(limitedGreen, 5)), Segments(config.ToDeviceExportConfig().States[1]));
        }

        [Fact]
        public void EachModeSplitsTheSegmentsItsOwnWay()
        {
            // Autoscale shares all nine segments among the active stages, pins 1 and 3 here.
            Assert.Equal("AAAABBBBB", Pattern(new Autoscale().GenerateDemo().ToDeviceExportConfig().States[5]));

            // Individual shows the state on the combination, or nothing.
            List<DeviceState> individual = new Individual().GenerateDemo().ToDeviceExportConfig().States;
            // State 1 holds the demo state on all nine segments; state 2 is a combination with no
            // state and stays dark.
            Assert.Equal(("AAAAAAAAA", "........."), (Pattern(individual[1]), Pattern(individual[2])));

            // Filling level lights the stages up to the active one; 4 stages on 15 segments
            // leave 3 over, which the allocation places.
            var config = new Config(ModeEnum.FILLING_LEVEL, FifteenWithSiren);
            foreach (Color color in new[] { Color.GetDefaultGreen(), Color.GetDefaultBlue(), Color.GetDefaultRed(), Color.GetDefaultWhite() })
            {
                // Each stage takes the next free combination, so the four stages go in order and
                // state 2 activates the second one.
                var stage = new Stage(config.GetNextFreePinCombination());
                stage.GetColor().SetFrom(color);
                config.GetStages().Add(stage);
            }
            // With stages 1 and 2 lit, TOP_FILL gives the second stage one extra segment (3 + 4),
            // BOTTOM_FILL gives both one (4 + 4), TOP_DISABLED gives none (3 + 3), and
            // BOTTOM_DISABLED leaves the first three segments dark.
            var patterns = new Dictionary<SegmentAllocationEnum, string>
            {
                [SegmentAllocationEnum.TOP_FILL] = "AAABBBB........",
                [SegmentAllocationEnum.BOTTOM_FILL] = "AAAABBBB.......",
                [SegmentAllocationEnum.TOP_DISABLED] = "AAABBB.........",
                [SegmentAllocationEnum.BOTTOM_DISABLED] = "...AAABBB......",
            };
            foreach (var (allocation, pattern) in patterns)
            {
                // Only the allocation changes between exports; the stages stay as built.
                config.SegmentAllocationEnum = allocation;
                Assert.Equal(pattern, Pattern(config.ToDeviceExportConfig().States[2]));
            }
        }

        [Fact]
        public void AssigningAPinSwapsAndFreeCombinationsRunOut()
        {
            Config config = new Autoscale().GenerateDemo();
            List<Stage> stages = config.GetStages();
            // The demo uses 1, 2 and 4, so the next free combination is 8, pin 4.
            Assert.Equal(8, config.GetNextFreePinCombination().GetInteger());

            // Pin 3 belongs to the third stage, which takes the first stage's pin 1.
            config.AssignPin(stages[0], 3);
            // Pin 5 (16) is free, so the second stage takes it with no swap and its old 2 is
            // released.
            config.AssignPin(stages[1], 5);
            Assert.Equal(new[] { 4, 16, 1 }, stages.Select(stage => stage.PinCombination.GetInteger()));
            // The lowest free combination is now 2, the one the second stage gave up.
            Assert.Equal(2, config.GetNextFreePinCombination().GetInteger());

            Config fillingLevel = new FillingLevel().GenerateDemo();
            // The demo uses 1 to 9, so the next free is 10.
            Assert.Equal(10, fillingLevel.GetNextFreePinCombination().GetInteger());
            // AssignPin on a filling-level stage must throw.
            Assert.ThrowsAny<Exception>(() => fillingLevel.AssignPin(fillingLevel.GetStages()[0], 2));

            // INDIVIDUAL takes the 63 combinations with a pin first, then the one with none.
            Config individual = new Individual().GenerateDemo();
            // Adds states until the maximum, each on the next free combination, to exhaust them.
            while (individual.GetStates().Count < individual.GetMaximumStates())
            {
                individual.GetStates().Add(new State(individual, individual.GetNextFreePinCombination()));
            }
            // The 64th state, index 63, is the one with no pin, taken last.
            Assert.Equal(0, individual.GetStates()[63].PinCombination.GetInteger());
            // Once all 64 are used, no combination is left and null comes back.
            Assert.Null(individual.GetNextFreePinCombination());
        }

        [Fact]
        public void DuplicatedStateGetsTheNextFreeCopyNameInEachLanguage()
        {
            try
            {
                // For each language: the demo state's name and the first two copy names.
                foreach (var (culture, name, copy2, copy3) in new[]
                {
                    ("en", "State", "State (copy 2)", "State (copy 3)"),
                    ("de", "Zustand", "Zustand (Kopie 2)", "Zustand (Kopie 3)"),
                })
                {
                    // Set before the config is built, because a new config reads its names from
                    // the resources.
                    Resources.Culture = new CultureInfo(culture);
                    Config config = new Individual().GenerateDemo();
                    State state = config.GetStates()[0];
                    Assert.Equal(name, state.Name);

                    // The first free copy number is 2, not 1.
                    State copy = state.Duplicate(config);
                    Assert.Equal(copy2, copy.Name);
                    // Once "copy 2" is in the config, the next duplicate of the same state skips
                    // to 3.
                    config.GetStates().Add(copy);
                    Assert.Equal(copy3, state.Duplicate(config).Name);
                }
            }
            finally
            {
                // Null restores the default culture for the tests that run afterwards.
                Resources.Culture = null;
            }
        }
    }
}
