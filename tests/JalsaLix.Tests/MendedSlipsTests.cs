/*
 * Tests of slips in the model, each failing before its mend: the migration of low old brightness
 * values, the preview key of upside-down configs, the individual wizard's stage prediction and its
 * "No wizard" choice, the brightness label of dark filler stages, black colours, and the preview
 * of a duplicated state.
 */
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.View;
using Xunit;

namespace JalsaLix.Tests
{
    /// <summary>
    /// Each test checks one exact result of the model: brightness migration, when a preview needs
    /// redrawing, how many states the individual wizard makes, brightness labels, black colours,
    /// and the previews of duplicated states. The preview tests rely on NeedsUpdate reporting a
    /// pending change once and then reading false until the next change.
    /// </summary>
    public class MendedSlipsTests
    {
        [Fact]
        public void OldBrightnessAtOrBelow39MigratesToTheLowestLevel()
        {
            // 0, 20, 21 and 39 all become level 25; 100 stays 100.
            Assert.Equal(new[] { 25, 25, 25, 25, 100 }, new[] { 0, 20, 21, 39, 100 }.Select(old => Brightness.GetMigratedLevel(old)));
        }

        [Fact]
        public void PreviewNeedsUpdateAfterStageEditsInBothOrientationsAndAfterFlipping()
        {
            Config config = new Autoscale().GenerateDemo();
            PreviewImage preview = config.PreviewImage;

            // The same edits are checked in both orientations.
            foreach (bool upsideDown in new[] { false, true })
            {
                config.IsUpsideDown = upsideDown;
                // Changing the orientation flags the preview; the call that returns true also
                // clears the flag, so the next call reads false.
                Assert.True(preview.NeedsUpdate());
                Assert.False(preview.NeedsUpdate());

                Stage stage = config.GetStages()[0];
                // Lowering the brightness by 25 must flag the preview.
                stage.SetBrightness(stage.GetBrightness() - 25);
                Assert.True(preview.NeedsUpdate());

                // Adding a stage must flag it too.
                config.GetStages().Add(new Stage(config.GetNextFreePinCombination()));
                Assert.True(preview.NeedsUpdate());
            }
        }

        [Fact]
        public void PredictedSecondaryStagesKeepTheIndividualWizardWithin64States()
        {
            // 15 segments, two modes: a 3-stage signal tower (8 states) and a signal tower on 4
            // segments, whose 4 stages would give 8 x 16 = 128 states.
            var popupState = new WizardIndividualPopupState { Mode = WizardIndividualModeEnum.TWO_MODES, SecondaryAmountOfSegments = 4 };
            popupState.primaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
            popupState.primaryModeState.subwizardModeState.AmountOfStages = 3;

            var generator = new Individual();
            // The predicted stage count goes into the wizard state before generating, so the
            // config stays within 64 states.
            popupState.secondaryModeState.subwizardModeState.AmountOfStages = generator.PredictSecondaryMaximumAmountOfStages(popupState);
            Config config = generator.GenerateFromWizard(popupState);

            Assert.Equal(64, config.GetStates().Count);
            // Every state's stages cover all 15 segments.
            Assert.All(config.GetStates(), state => Assert.Equal(15, state.CountStagesSegments()));
        }

        [Fact]
        public void NoWizardIsTheStartingChoiceAndGivesTheDemo()
        {
            var popupState = new WizardIndividualPopupState();
            // A fresh wizard state starts on NO_WIZARD.
            Assert.Equal(WizardIndividualModeEnum.NO_WIZARD, popupState.Mode);

            Config config = new Individual().GenerateFromWizard(popupState);
            // With NO_WIZARD the result is a single state whose stages cover 15 segments.
            Assert.Single(config.GetStates());
            Assert.Equal(15, config.GetStates()[0].CountStagesSegments());
        }

        [Fact]
        public void DarkFillerStagesOfAWizardMadeConfigAreLabelledAtTheLowestBrightness()
        {
            var popupState = new WizardIndividualPopupState { Mode = WizardIndividualModeEnum.ONE_MODE };
            Config config = new Individual().GenerateFromWizard(popupState);
            // The distinct brightness levels over all states' stages, sorted.
            int[] levels = config.GetStates().SelectMany(state => state.GetStages()).Select(stage => (int)stage.GetBrightness()).Distinct().Order().ToArray();

            Assert.Equal(new[] { 0, 100 }, levels);
            // Level 0 takes the first label, the lowest brightness, and 100 takes the fourth.
            Assert.Equal(new[] { Brightness.GetLabels()[0], Brightness.GetLabels()[3] }, levels.Select(Brightness.GetLabelFromLevel));
        }

        [Fact]
        public void BlackStaysBlack()
        {
            Color color = Color.GetDefaultRed();
            color.Set(0, 0, 0);
            // The Empty demo's stage colour must also be black.
            Color empty = new Empty().GenerateDemo().GetStages()[0].GetColor();

            Assert.Equal((0, 0, 0), (color.GetRed(), color.GetGreen(), color.GetBlue()));
            Assert.Equal((0, 0, 0), (empty.GetRed(), empty.GetGreen(), empty.GetBlue()));
        }

        [Fact]
        public void DuplicatedStatePreviewWatchesTheCopysStages()
        {
            Config config = new Individual().GenerateDemo();
            State state = config.GetStates()[0];
            // Clears what is pending on the original's preview.
            state.PreviewImage.NeedsUpdate();

            State copy = state.Duplicate(config);
            // A fresh copy has nothing pending.
            Assert.False(copy.PreviewImage.NeedsUpdate());

            copy.GetStages()[0].GetColor().SetFrom(Color.GetDefaultRed());
            Assert.True(copy.PreviewImage.NeedsUpdate());
            // Changing the copy must flag only the copy's preview, not the original's.
            Assert.False(state.PreviewImage.NeedsUpdate());

            // A state parsed from JSON has no preview yet; its copy gets one of its own.
            State parsedCopy = State.Parse(state.Stringify()).Duplicate(config);
            // Clears what is pending on the copy's own preview before the change.
            parsedCopy.PreviewImage.NeedsUpdate();
            parsedCopy.GetStages()[0].GetColor().SetFrom(Color.GetDefaultGreen());
            Assert.True(parsedCopy.PreviewImage.NeedsUpdate());
        }
    }
}
