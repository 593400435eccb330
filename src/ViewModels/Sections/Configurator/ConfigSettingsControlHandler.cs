/*
 * Builds the configurator's settings table as two grids with matching columns, one for headers and
 * one for controls. The config's mode chooses between stage columns and state columns. Init clears
 * and refills three parallel lists (label cell, content cell and rebuild action) through
 * AddLabelContentColumn, so one index names the same column in all three; optional initial actions
 * run during Init. Rebuild calls Init and then replays every rebuild action against its column's
 * cells, and that is where most column controls are built. Each control gets either the full
 * update action or the simulator-only one to report its changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.Device;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.ViewModels.Utilities;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Popup;
using JalsaLix.Views.Sections.Configurator;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using Color = JalsaLix.Models.Configurator.Config.Color;

namespace JalsaLix.ViewModels.Sections.Configurator
{
    public class ConfigSettingsControlHandler
    {
        /// <summary>
        /// Given to controls whose changes only need the simulator refreshed (colour and
        /// brightness). updateAction goes to the other controls and to the add-state button.
        /// </summary>
        private Action updateSimulatorAction;
        private Action updateAction;
        private SimulatorSoundControl simulatorSoundControl;
        private ContentControl contentsControl;
        private ContentControl labelsControl;

        /// <summary>
        /// These three lists stay parallel because AddLabelContentColumn appends to all of them at
        /// once, and Rebuild pairs them by index.
        /// </summary>
        private List<ContentControl> labelColumns = new List<ContentControl>();
        private List<ContentControl> contentColumns = new List<ContentControl>();
        private List<Action<ContentControl, ContentControl>> rebuildActions = new List<Action<ContentControl, ContentControl>>();

        public ConfigSettingsControlHandler(ContentControl labelsControl, ContentControl contentsControl, Action updateSimulatorAction, Action updateAction, SimulatorSoundControl simulatorSoundControl)
        {
            this.labelsControl = labelsControl;
            this.contentsControl = contentsControl;
            this.simulatorSoundControl = simulatorSoundControl;
            this.updateAction = updateAction;
            this.updateSimulatorAction = updateSimulatorAction;
        }

        /// <summary>
        /// Init runs first, so every call throws away the previous grids and builds all columns
        /// again from config. The sound toggle is applied before the columns are filled.
        /// </summary>
        public void Rebuild(Models.Configurator.Config.Config config)
        {
            Init(config);

            this.simulatorSoundControl.Toggle(config.GetDevice().HasSound);

            foreach (var rebuildAction in rebuildActions)
            {
                // The action's position gives the matching label and content cells, since all
                // three lists grew together.
                var index = this.rebuildActions.IndexOf(rebuildAction);
                rebuildAction.Invoke(labelColumns[index], this.contentColumns[index]);
            }
        }

        private void Init(Models.Configurator.Config.Config config)
        {
            // New lists are created here, so column index 0 of each list again matches column 0 of
            // both new grids.
            labelColumns = new List<ContentControl>();
            contentColumns = new List<ContentControl>();
            rebuildActions = new List<Action<ContentControl, ContentControl>>();

            Grid labelsGrid = new Grid();
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            labelsGrid.RowDefinitions.Add(rowDefinition);
            labelsControl.Content = labelsGrid;

            Grid contentsGrid = new Grid();
            rowDefinition = new RowDefinition();
            // In INDIVIDUAL mode the first row takes only the height of the state rows (Auto), and
            // a second star row takes the remaining space. Other modes use a single star row.
            rowDefinition.Height = new GridLength(1, config.GetMode() == ModeEnum.INDIVIDUAL ? GridUnitType.Auto : GridUnitType.Star);
            contentsGrid.RowDefinitions.Add(rowDefinition);
            if (config.GetMode() == ModeEnum.INDIVIDUAL)
            {
                rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(1, GridUnitType.Star);
                contentsGrid.RowDefinitions.Add(rowDefinition);
            }

            contentsControl.Content = contentsGrid;

            // The stage columns add up to 125+35+90+115+135+135+120 = 755 px. The state columns
            // below also total 755 px (70+350+50+135+150).
            if (config.GetMode() != ModeEnum.INDIVIDUAL)
            {
                this.AddStageControl(labelsGrid, contentsGrid, config);
                this.AddStageMoveControl(labelsGrid, contentsGrid, config);
                this.AddStageChangeColorColumn(labelsGrid, contentsGrid, config);
                this.AddStageLightEffectColumn(labelsGrid, contentsGrid, config);
                this.AddStageBrightnessColumn(labelsGrid, contentsGrid, config);
                this.AddStageSoundColumn(labelsGrid, contentsGrid, config);
                this.AddStagePinColumn(labelsGrid, contentsGrid, config);
            }

            if (config.GetMode() == ModeEnum.INDIVIDUAL)
            {
                this.AddStateControl(labelsGrid, contentsGrid, config);
                this.AddStateNameColumn(labelsGrid, contentsGrid, config);
                this.AddStatePreviewImageColumn(labelsGrid, contentsGrid, config);
                this.AddStateSoundColumn(labelsGrid, contentsGrid, config);
                this.AddStatePinColumn(labelsGrid, contentsGrid, config);
                
                // The add button shows only while the count is below both the fixed limit of six
                // and the config's maximum. For example, 4 states with a maximum of 4 hides it.
                if (config.GetStates().Count < 6 && config.GetStates().Count < config.GetMaximumStates())
                {
                    var button = new ButtonSmall();
                    button.SetContent(Resources.SectionConfiguration_Button_AddState);
                    button.VerticalAlignment = VerticalAlignment.Top;
                    button.HorizontalAlignment = HorizontalAlignment.Left;
                    button.OnClick((sender, args) =>
                    {
                        // The new state is the first state of a freshly generated demo Individual
                        // config for the device. It is given a pin combination not yet in use
                        // before it is appended.
                        State state = new Individual().GenerateDemo(config.GetDevice()).GetStates().First();
                        state.PinCombination = config.GetNextFreePinCombination();
                        config.GetStates().Add(state);
                        this.updateAction();
                    });
                    contentsGrid.Children.Add(button);
                    // Row 2 lies past the two defined rows, so WPF places the button in the last
                    // (star) row, below the states. The span covers the name column and the
                    // preview column.
                    Grid.SetRow(button, 2);
                    Grid.SetColumn(button, 1);
                    Grid.SetColumnSpan(button, 2);
                }
            }
        }

        private void AddStageControl(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // Here the margin lambda is the rebuild action and the control is built by the initial
            // action, the reverse of most columns. The stage control therefore exists right after
            // Init, and Rebuild only reapplies the 75 px left margin.
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 125, "", (ContentControl labelControl, ContentControl contentControl) =>
            {
                contentControl.Margin = new(75, 0, 0, 0);
            }, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStageControl(config, contentControl, this.updateAction).Build();
            });
        }

        private void AddStageMoveControl(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // The rebuild action is empty; the move control is built once, during Init.
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 35, Resources.SectionConfiguration_ColumnPosMove, (ContentControl labelControl, ContentControl contentControl) =>
            {
            }, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStageMoveControl(config, contentControl, this.updateAction).Build();
            });
        }

        private void AddStateControl(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // As with the stage control, the control is built in Init and Rebuild only sets the 20
            // px left margin.
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 70, "", (ContentControl labelControl, ContentControl contentControl) =>
            {
                contentControl.Margin = new(20, 0, 0, 0);
            }, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStateControl(config, contentControl, this.updateAction).Build();
            });
        }

        private void AddStageChangeColorColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // Only a rebuild action is passed, so this column stays empty until Rebuild runs.
            // Colour changes report through the simulator update action.
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 90, Resources.SectionConfiguration_ColumnColor, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStageChangeColorControl(config, contentControl, Section.GetInstance().Context, this.updateSimulatorAction).Build();
            });
        }

        private void AddStateNameColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // The header shows the current and maximum state count after the resource text; for
            // example, 3 states out of 4 gives "(3/4)".
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 350, Resources.SectionConfiguration_ColumnStates + "(" + config.GetStates().Count + "/" + config.GetMaximumStates().ToString() + ")", (ContentControl labelControl, ContentControl contentControl) =>
            {
                labelControl.HorizontalAlignment = HorizontalAlignment.Left;
                new ConfigStateNameControl(config, contentControl, Section.GetInstance().Context, this.updateAction).Build();
            });
        }

        private void AddStatePreviewImageColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // 100 / 2 is integer division, giving a 50 px column.
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 100 / 2, "", (ContentControl labelControl, ContentControl contentControl) =>
            {
                labelControl.HorizontalAlignment = HorizontalAlignment.Center;
                new ConfigStatePreviewImage(config, contentControl, this.updateAction).Build();
            });
        }

        private void AddStageLightEffectColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 115, Resources.SectionConfiguration_ColumnEffect, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStageLightEffectControl(config, contentControl, this.updateAction).Build();
            });
        }

        private void AddStageBrightnessColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 135, Resources.SectionConfiguration_ColumnBrightness, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStageBrightnessControl(config, contentControl, this.updateSimulatorAction).Build();
            });
        }

        private void AddStageSoundColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 135, Resources.SectionConfiguration_ColumnSound, (ContentControl labelControl, ContentControl contentControl) =>
            {
                // The header is dimmed to half opacity when the device has no sound, but the sound
                // control is still built.
                labelControl.Opacity = (config.GetDevice().HasSound ? 1 : 0.5);
                new ConfigStageSoundControl(config, contentControl, Section.GetInstance().Context, this.updateAction).Build();
            });
        }

        private void AddStateSoundColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 135, Resources.SectionConfiguration_ColumnSound, (ContentControl labelControl, ContentControl contentControl) =>
            {
                labelControl.Opacity = (config.GetDevice().HasSound ? 1 : 0.5);
                new ConfigStateSoundControl(config, contentControl, Section.GetInstance().Context, this.updateAction).Build();
            });
        }

        private void AddStagePinColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 120, Resources.SectionConfiguration_ColumnPin, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStagePinControl(config, contentControl, this.updateAction).Build();
            });
        }

        private void AddStatePinColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            this.AddLabelContentColumn(labelsGrid, contentsGrid, 150, Resources.SectionConfiguration_ColumnPin, (ContentControl labelControl, ContentControl contentControl) =>
            {
                new ConfigStatePinControl(config, contentControl, this.updateAction).Build();
            });
        }

        /// <summary>
        /// Adds one column to both grids with the same width and index, so each header lines up
        /// over its controls. It records both cells and the rebuild action, then runs initialAction
        /// at once if one is given. rebuildAction is the required argument and initialAction the
        /// optional one.
        /// </summary>
        private void AddLabelContentColumn(
            Grid labelsGrid,
            Grid contentsGrid,
            int width,
            string text,
            Action<ContentControl, ContentControl> rebuildAction,
            Action<ContentControl, ContentControl>? initialAction = null
        )
        {
            var label = this.AppendLabelTo(labelsGrid, width, text);
            var content = this.AppendContentTo(contentsGrid, width);
            this.labelColumns.Add(label);
            this.contentColumns.Add(content);
            this.rebuildActions.Add(rebuildAction);

            if (initialAction != null)
            {
                initialAction.Invoke(label, content);
            }
        }

        private ContentControl AppendLabelTo(Grid grid, int width, string text)
        {
            // Built with AppendContentTo, so the header column is created exactly like its content
            // column.
            var content = this.AppendContentTo(grid, width);
            TextBoldLabel labelContent = new TextBoldLabel(text);
            content.Content = labelContent;

            return content;
        }

        private ContentControl AppendContentTo(Grid grid, int width)
        {
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(width);
            grid.ColumnDefinitions.Add(column);

            ContentControl content = new ContentControl();
            content.HorizontalAlignment = HorizontalAlignment.Stretch;
            content.VerticalAlignment = VerticalAlignment.Stretch;
            // The column just added is the last one, so Count - 1 is its index; the cell stretches
            // across the full column width.
            Grid.SetColumn(content, grid.ColumnDefinitions.Count - 1);
            grid.Children.Add(content);

            return content;
        }
    }
}
