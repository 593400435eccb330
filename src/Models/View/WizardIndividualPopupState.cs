/*
 * Holds the individual wizard's settings for one config: a device, one or two modes, and a primary
 * and a secondary mode state. In two-mode operation the device's segments are split, with the
 * secondary part getting SecondaryAmountOfSegments and the primary the rest. Changing the device
 * or the secondary count clamps the count to the device maximum and pushes that limit down into
 * the secondary mode's stage counts, so those counts never exceed the segments the secondary mode
 * owns.
 */
using System;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.ViewModels.Sections;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// Specific pop-up configurator state
    /// </summary>
    public class WizardIndividualPopupState : WizardPopupStateInterface
    {
        /// <summary>
        /// Required to store a temporary variable (so the user can change the settings)
        /// </summary>
        public WizardIndividualModeState primaryModeState = new ();

        /// <summary>
        /// Required to store a temporary variable (so the user can change the settings)
        /// </summary>
        public WizardIndividualModeState secondaryModeState = new();

        /// <summary>
        /// Holds the secondary amount of segments (Example: 12 stages in total, one mode has nine stages and the secondary mode three - thus this value is 3)
        /// </summary>
        private int secondaryAmountOfSegments = 3;

        /// <summary>
        /// Holds the device instance
        /// </summary>
        private Models.Configurator.Config.Device device;

        /// <summary>
        /// The selected device. On set, the secondary amount of segments is limited
        /// to the maximum the device allows.
        /// </summary>
        public Models.Configurator.Config.Device Device
        {
            get
            {
                return device;// Return the actual property value when requested.
            }
            set
            {
                // Stored first, because the clamp that follows reads the new device's segment
                // count.
                device = value; // Set the actual property value.

                // Some logic to validate other things, e. g. anything secondary amount of segments based requirements.
                this.SecondaryAmountOfSegments = Math.Min(this.SecondaryAmountOfSegments, GetSecondaryAmountOfSegmentsMaximum());
                
            }
        }

        /// <summary>
        /// Amount of segments used by the secondary mode. The value is limited to the device maximum and
        /// also limits the amount of stages of the secondary mode states.
        /// </summary>
        public int SecondaryAmountOfSegments
        {
            get
            {
                return secondaryAmountOfSegments; // Return the actual property value when requested.
            }
            set
            {
                // Example: with a 5-segment device the maximum is 4, so a request for 6 is stored
                // as 4.
                secondaryAmountOfSegments = value; // Set the actual property value.

                // Limit to the maximum of the device.
                secondaryAmountOfSegments = Math.Min(secondaryAmountOfSegments, GetSecondaryAmountOfSegmentsMaximum());

                // ModeEnum: Two Modes
                // Secondary Amount of Segments update, minimizing across primary and secondary modes.
                secondaryModeState.subwizardModeState.AmountOfStages = Math.Min(secondaryAmountOfSegments, secondaryModeState.subwizardModeState.AmountOfStages);
                // Stage counts are only ever lowered here; raising the secondary count does not
                // raise them. Example: a count of 3 with sub-wizard stages 1 keeps 1, and a count
                // of 2 with filling stages 15 gives 2.
                secondaryModeState.fillingLevelPopupState.AmountOfStages = Math.Min(secondaryAmountOfSegments, secondaryModeState.fillingLevelPopupState.AmountOfStages);
            
            }
        }

        /// <summary>
        /// Modes: one mode (so all stages are working. or two modes: distribution across nine and three stages of the device specified.
        /// </summary>
        public WizardIndividualModeEnum Mode { get; set; }

        /// <summary>
        /// Index of the config this state belongs to.
        /// </summary>
        public int ConfigIndex { get; set; }

        /// <summary>
        /// Constructor: Defines the primary state and the secondary state's default properties
        /// </summary>
        public WizardIndividualPopupState()
        {
            // The mode states are set up before Device is assigned below, because the Device
            // setter reaches secondaryModeState.subwizardModeState through
            // SecondaryAmountOfSegments and needs it to exist.
            primaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
            primaryModeState.subwizardModeState = new SubwizardConfigureModeState(3, Color.GetDefaultGreen());
            primaryModeState.fillingLevelPopupState.Color1 = Color.GetDefaultGreen();
            primaryModeState.fillingLevelPopupState.Color2 = Color.GetDefaultRed();

            secondaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
            secondaryModeState.subwizardModeState = new SubwizardConfigureModeState(1, Color.GetDefaultRed());
            secondaryModeState.fillingLevelPopupState.Color1 = Color.GetDefaultRed();
            secondaryModeState.fillingLevelPopupState.Color2 = Color.GetDefaultGreen();

            // Remain safe even when the user does not do a device change.
            DeviceSelector selector = new DeviceSelector(DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN);
            // Assigning through the property clamps the initial secondary count of 3 to the
            // default device's maximum.
            this.Device = selector.GetSelected();
            
        }

        /// <summary>
        /// Get the secondary amount of segments maximum
        /// </summary>
        /// <returns></returns>
        public int GetSecondaryAmountOfSegmentsMaximum()
        {
            // One segment is always left for the primary mode: a 5-segment device allows at most 4
            // secondary segments.
            return this.device.SegmentCount - 1;
        }

        /// <summary>
        /// Get the primary amount of segments allocation
        /// </summary>
        /// <returns></returns>
        public int GetPrimaryAmountOfSegments()
        {
            // Example: 15 segments with a secondary count of 4 give the primary 11 in two-mode
            // operation and all 15 otherwise.
            if (Mode == WizardIndividualModeEnum.TWO_MODES)
            {
                return this.Device.SegmentCount - SecondaryAmountOfSegments;
            }
            return this.Device.SegmentCount;
        }

        /// <summary>
        /// Get the secondary amount of segments allocation
        /// </summary>
        /// <returns></returns>
        public int GetSecondaryAmountOfSegments()
        {
            if (Mode == WizardIndividualModeEnum.TWO_MODES)
            {
                return SecondaryAmountOfSegments;
            }
            // Outside two-mode operation the stored count is kept but reported as 0, so switching
            // back to two modes restores it.
            return 0;
        }

        /// <summary>
        /// Clone the instance (both mode states)
        /// </summary>
        /// <returns></returns>
        public WizardIndividualPopupState Duplicate()
        {
            // MemberwiseClone copies the device reference, the stored secondary count, Mode and
            // ConfigIndex. The two mode states are replaced by their own duplicates so that edits
            // to the copy stay separate.
            WizardIndividualPopupState instance = (WizardIndividualPopupState)MemberwiseClone();

            instance.primaryModeState = primaryModeState.Duplicate();
            instance.secondaryModeState = secondaryModeState.Duplicate();

            return instance;
        }
    }
}
