/*
 * Builds the per-stage settings table as two grids with five fixed-width columns each: a header
 * row of bold labels and a content area beneath it. Init runs once from the constructor and fills
 * both grids. The column cells are kept in lists, and Rebuild later fills the content cells for a
 * given state. The link, move and light-effect controls report changes through updateAction. The
 * colour and brightness controls use updateSimulatorAction instead.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections.Configurator.SettingControls;
using JalsaLix.Views.Items;
using Button = JalsaLix.Views.Items.Button;

namespace JalsaLix.ViewModels.Sections.Configurator
{
    public class StateSettingsControlHandler
    {
        /// <summary>
        /// Passed in Rebuild as the change callback of the colour and brightness controls.
        /// </summary>
        private Action updateSimulatorAction;
        /// <summary>
        /// Passed in Rebuild as the change callback of the link, move and light-effect controls.
        /// </summary>
        private Action updateAction;
        private ContentControl contentsControl;
        
        private ContentControl labelsControl;
        /// <summary>
        /// Header cells in the same column order as contentColumns.
        /// </summary>
        private List<ContentControl> labelColumns = new List<ContentControl>();
        /// <summary>
        /// Content cells by index: 0 link, 1 move, 2 colour, 3 effect, 4 brightness. Rebuild
        /// addresses them by these fixed indexes.
        /// </summary>
        private List<ContentControl> contentColumns = new List<ContentControl>();

        public StateSettingsControlHandler(ContentControl labelsControl, ContentControl contentsControl, Action updateSimulatorAction, Action updateAction)
        {
            this.labelsControl = labelsControl;
            this.contentsControl = contentsControl;
            this.updateAction = updateAction;
            this.updateSimulatorAction = updateSimulatorAction;
            Init();
        }

        private void Init()
        {
            // A single star row lets each header cell fill the whole height of the header control.
            Grid labelsGrid = new Grid();
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            labelsGrid.RowDefinitions.Add(rowDefinition);
            
            // These widths (145, 25, 120, 120, 165 pixels) must match the content columns one for
            // one, or the labels drift out of line with their settings.
            labelColumns.Add(AddLabelColumn(labelsGrid, 145, Properties.Resources.SectionConfiguration_ColumnLink));
            labelColumns.Add(AddLabelColumn(labelsGrid, 25, Properties.Resources.SectionConfiguration_ColumnPosMove));
            labelColumns.Add(AddLabelColumn(labelsGrid, 120, Properties.Resources.SectionConfiguration_ColumnColor));
            labelColumns.Add(AddLabelColumn(labelsGrid, 120, Properties.Resources.SectionConfiguration_ColumnEffect));
            labelColumns.Add(AddLabelColumn(labelsGrid, 165, Properties.Resources.SectionConfiguration_ColumnBrightness));
            
            labelsControl.Content = labelsGrid;

            Grid grid = new Grid();
            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            grid.RowDefinitions.Add(rowDefinition);
            
            // Same widths and order as the header columns, so each setting sits under its label.
            contentColumns.Add(AddColumn(grid, 145));
            contentColumns.Add(AddColumn(grid, 25));
            contentColumns.Add(AddColumn(grid, 120));
            contentColumns.Add(AddColumn(grid, 120));
            contentColumns.Add(AddColumn(grid, 165));
            
            contentsControl.Content = grid;
        }

        /// <summary>
        /// Adds a column through AddColumn and puts the bold label text into its cell.
        /// </summary>
        private ContentControl AddLabelColumn(Grid grid, int width, string text)
        {
            ContentControl contentControl = AddColumn(grid, width);
            TextBoldLabel textBoldLabel = new TextBoldLabel(text);
            contentControl.Content = textBoldLabel;
            return contentControl;
        }
        
        /// <summary>
        /// Adds a fixed-width column and a stretching ContentControl to that column. The column
        /// index is read after the column is added, so the third call puts its control in column 2.
        /// </summary>
        private ContentControl AddColumn(Grid grid, int width)
        {
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(width, GridUnitType.Pixel);
            grid.ColumnDefinitions.Add(columnDefinition);
                    
            ContentControl contentControl = new ContentControl();
            contentControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            contentControl.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetColumn(contentControl, grid.ColumnDefinitions.Count - 1);
            grid.Children.Add(contentControl);
             
            return contentControl;
        }

        /// <summary>
        /// Builds a fresh control into each content cell for the given state. Each control gets its
        /// own cell by index, so the order of the calls does not decide where a control appears.
        /// </summary>
        public void Rebuild(Config config, State state)
        {
            new StateStageLinkControl(config, state, contentColumns[0], updateAction).Build();
            new StateStageMoveControl(config, state, contentColumns[1], updateAction).Build();
            new StateStageChangeColorControl(config, state, contentColumns[2], Section.GetInstance().Context, updateSimulatorAction).Build();
            new StateStageBrightnessControl(config, state, contentColumns[4], updateSimulatorAction).Build();
            new StateStageLightEffectControl(config, state, contentColumns[3], updateAction).Build();
        }
    }
}
