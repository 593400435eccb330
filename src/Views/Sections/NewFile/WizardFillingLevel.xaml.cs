/*
 * Drives the filling-level wizard. On the left the user picks a device, a stage count and how
 * unassigned segments are allocated; on the right, a single colour or a two-colour gradient. All
 * choices go into a working state, which is a duplicate of the initial state when one is given,
 * and the owner reads it through GetState after the save button registered with OnSave is clicked.
 * The stage maximum is the device's segment count unless a positive maximum was passed in. Every
 * device or slider change recalculates how many segments the stages fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections;
using JalsaLix.ViewModels.Sections.NewFile;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using Button = JalsaLix.Views.Items.Button;
using Slider = JalsaLix.Views.Items.Form.Slider;
using Color = JalsaLix.Models.Configurator.Config.Color;

namespace JalsaLix.Views.Sections.NewFile
{
    /// <summary>
    /// Interaction logic for WizardFillingLevel.xaml
    /// </summary>
    public partial class WizardFillingLevel : UserControl
    {
        private Button saveButton;
        private ViewContext viewContext;
        private WizardFillingLevelPopupState initialState;
        private Slider amountOfStagesSlider;
        private Select allocationSelect;
        /// <summary>
        /// Default used when no initial state is given; Init replaces it with a duplicate when
        /// there is one.
        /// </summary>
        private WizardFillingLevelPopupState state = new WizardFillingLevelPopupState();
        private int initialMaxAmountOfStages;
        /// <summary>
        /// When true, the device choice is hidden and the label and save button switch to the stage
        /// wording.
        /// </summary>
        private bool isSubWizard;

        public WizardFillingLevel(ViewContext viewContext, WizardFillingLevelPopupState initialState,
            bool isSubWizard = false, int maxAmountOfStages = 0)
        {
            this.isSubWizard = isSubWizard;
            this.initialMaxAmountOfStages = maxAmountOfStages;
            this.viewContext = viewContext;

            this.initialState = initialState;

            InitializeComponent();

            this.Init();
        }

        private void Init()
        {
            if (this.initialState != null)
            {
                this.state = this.initialState.Duplicate();
            }

            // The captions of the device, allocation and colour choices.
            this.DeviceLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_Device;
            this.AllocationOfUnassignedSegmentsLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_AllocationOfUnassignedSegments;
            this.ColorLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_Color;
            this.ColorGradientLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_ColorGradient;

            // Clamps before the slider is built, so its starting value lies between 1 and the
            // maximum.
            state.AmountOfStages = Math.Min(state.AmountOfStages, GetMaxAmountOfStages());

            var deviceSelector = new DeviceSelector(state.Device.Variant);
            deviceSelector.View.Margin = new Thickness(0, 0, 0, 20);
            // Index 1 counts among the children LeftStackPanel gets from XAML. The slider inserted
            // at index 3 below also counts this selector.
            this.LeftStackPanel.Children.Insert(1, deviceSelector.View);

            deviceSelector.View.OnChange(delegate (object sender, SelectionChangedEventArgs args)
            {
                state.Device = deviceSelector.GetSelected();

                // A new device can change the segment count, and with it the maximum, which
                // UpdateLeftSide applies to the slider.
                UpdateLeftSide();
            });

            this.NumberOfSignalCombinationsLabel.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfSignals +
                                                           ": " + state.AmountOfStages;

            if (isSubWizard)
            {
                // Overwrites the signal wording set just above.
                this.NumberOfSignalCombinationsLabel.Content =
                    Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + state.AmountOfStages;
            }

            this.amountOfStagesSlider = new Slider(state.AmountOfStages, 1, GetMaxAmountOfStages(), 1);
            this.amountOfStagesSlider.OnChange(delegate (object sender, RoutedPropertyChangedEventArgs<double> args)
            {
                state.AmountOfStages = (int)args.NewValue;
                this.NumberOfSignalCombinationsLabel.Content =
                    Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfSignals + ": " + state.AmountOfStages;
                if (isSubWizard)
                {
                    this.NumberOfSignalCombinationsLabel.Content =
                        Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + state.AmountOfStages;
                }

                UpdateLeftSide();
            });

            this.LeftStackPanel.Children.Insert(3, this.amountOfStagesSlider);

            List<SelectItem> allocationSelectItems = new List<SelectItem>();

            foreach (SegmentAllocationEnum item in SegmentAllocation.GetAll())
            {
                allocationSelectItems.Add(new SelectItem(SegmentAllocation.GetName(item), true));
            }

            // Items are built in SegmentAllocation.GetAll() order, and the handler maps the
            // selected index back through the same list. Index and enum value therefore stay
            // paired only while that order is stable.
            this.allocationSelect = new Select(allocationSelectItems, SegmentAllocation.GetAll().IndexOf(state.SegmentAllocationEnum));
            this.allocationSelect.OnChange((sender, args) =>
            {
                state.SegmentAllocationEnum = SegmentAllocation.GetAll()[this.allocationSelect.GetSelectedIndex()];
            });

            this.LeftStackPanel.Children.Add(this.allocationSelect);

            // Must come after allocationSelect is created, because UpdateLeftSide enables or
            // disables it.
            this.UpdateLeftSide();

            // Right

            List<SelectItem> colorModeSelectItems = new List<SelectItem>();
            colorModeSelectItems.Add(new SelectItem(Properties.Resources.SectionNewFile_WizardFillingLevel_SelectColor_Single, true));
            colorModeSelectItems.Add(
                new SelectItem(Properties.Resources.SectionNewFile_WizardFillingLevel_SelectColor_Gradient, true));

            // ColorMode is stored as the select index: 0 for a single colour, 1 for a gradient.
            Select colorModeSelect = new Select(colorModeSelectItems, state.ColorMode);
            colorModeSelect.OnChange((sender, args) => { this.OnColorSelectionChanged(colorModeSelect); });

            this.RightStackPanel.Children.Insert(1, colorModeSelect);

            // First Color-Picker
            this.ColorStackPanel.Children.Insert(0,
                new WizardColorButton().Build(state.Color1, delegate (Color color)
                {
                    state.Color1.Set(color.GetRed(), color.GetGreen(), color.GetBlue());
                }));

            //Second Color-Picker
            this.ColorStackPanel.Children.Insert(2,
                new WizardColorButton().Build(state.Color2, delegate (Color color)
                {
                    state.Color2.Set(color.GetRed(), color.GetGreen(), color.GetBlue());
                }));

            // Applies the stored mode once. It must run after both pickers are inserted, because
            // it treats ColorStackPanel.Children[2], where the second picker was placed, as the
            // gradient's second colour.
            this.OnColorSelectionChanged(colorModeSelect);

            // SaveButton
            this.saveButton = new Button();
            this.SaveControls.Content = saveButton;
            this.saveButton.SetContent(Properties.Resources.SectionNewFile_WizardFillingLevel_SaveButton);

            if (isSubWizard)
            {
                deviceSelector.View.Visibility = Visibility.Collapsed;
                this.DeviceLabel.Visibility = Visibility.Collapsed;

                this.saveButton.SetContent(Properties.Resources.SectionNewFile_WizardFillingLevel_AsSubWizard_SaveButton);
            }
        }

        /// <summary>
        /// Splits the segments into whole blocks of the stage count plus a remainder. With a
        /// maximum of 10 and 3 stages, floor(10/3) × 3 = 9 segments are assigned and 1 is left, so
        /// the allocation choice is active. With 5 stages all 10 are assigned and the remainder is
        /// 0, so the allocation controls are dimmed to 0.4 and disabled.
        /// </summary>
        private void UpdateLeftSide()
        {
            // Keeps the slider's range in step with the current device after a device change. It
            // comes first, so the counts below use the value that a lowered maximum leaves.
            amountOfStagesSlider.SetMaximum(this.GetMaxAmountOfStages());

            var assignedSegments = Math.Floor(this.GetMaxAmountOfStages() / amountOfStagesSlider.GetValue()) *
                                   amountOfStagesSlider.GetValue();

            var remainder = this.GetMaxAmountOfStages() - assignedSegments;

            this.AmountOfAssignedSegments.Content = Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfAssignedSegments +
                                                    ": " + assignedSegments;
            this.AmountOfUnassignedSegments.Content =
                Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfUnassignedSegments + ": " + remainder;
            this.AllocationOfUnassignedSegmentsLabel.Opacity = remainder == 0 ? 0.4 : 1;
            this.allocationSelect.IsEnabled = !(remainder == 0);
            this.allocationSelect.Opacity = remainder == 0 ? 0.4 : 1;
        }


        public void OnSave(RoutedEventHandler handler)
        {
            this.saveButton.OnClick(handler);
        }

        private void OnColorSelectionChanged(Select select)
        {
            state.ColorMode = select.GetSelectedIndex();

            // Opacity 0 hides the gradient label and the second picker but keeps their space in
            // the layout. Any index other than 0 or 1 throws.
            if (select.GetSelectedIndex() == WizardFillingLevelPopupState.COLOR_MODE_DEFAULT)
            {
                this.ColorGradientLabel.Opacity = 0;
                this.ColorStackPanel.Children[2].Opacity = 0;
            }
            else if (select.GetSelectedIndex() == WizardFillingLevelPopupState.COLOR_MODE_GRADIENT)
            {
                this.ColorGradientLabel.Opacity = 1;
                this.ColorStackPanel.Children[2].Opacity = 1;
            }
            else
            {
                throw new Exception("Missing implementation");
            }
        }

        private int GetMaxAmountOfStages()
        {
            // A positive value passed to the constructor wins; the default of 0 falls back to the
            // selected device's segment count.
            if (this.initialMaxAmountOfStages > 0)
            {
                return this.initialMaxAmountOfStages;
            }
            else
            {
                return state.Device.SegmentCount;
            }
        }

        public WizardFillingLevelPopupState GetState()
        {
            return state;
        }

        public WizardFillingLevelPopupState GetInitialState()
        {
            return this.initialState;
        }
    }
}
