/*
 * Base class for one column of per-item setting controls in the stage configurator. Build creates
 * a grid inside the target control: a 1px top spacer row, then one proportional content row and
 * one separator row per item. It then asks the subclass for each row's control. Items appear in
 * reverse order, so grid row 0 shows the last item. Subclasses call InvokeOnChange after changing
 * the config so the owner can react.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using Color = System.Windows.Media.Color;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public abstract class AbstractSettingControl
    {
        protected Config Config { get; private set; }
  
        private ContentControl targetControl;
        private Action onChangeAction;

        /// <summary>
        /// Called once per grid row with the item, the shared grid and the item index (not the grid
        /// index). Returns the control for that row, or null when the subclass has already added
        /// its own elements to the grid.
        /// </summary>
        protected abstract ContentControl? GetContentControl(ConfigItemInterface item, Grid grid, int index);
        
        public AbstractSettingControl(Config config, ContentControl targetControl, Action onChangeAction)
        {
            this.onChangeAction = onChangeAction;
            this.Config = config;
            this.targetControl = targetControl;
        }
        
        /// <summary>
        /// CreateGrid runs first and also assigns the grid to the target control. Each non-null
        /// control then goes into row 2*i+1.
        /// </summary>
        public virtual void Build()
        {
            int itemCount = GetItems().Count;
            Grid grid = this.CreateGrid();

            for (int i = 0; i < itemCount; i++)
            {
                // For example, with 3 items grid index 0 passes item 2 and its index 2.
                ContentControl? contentControl = GetContentControl(GetItemFromGridIndex(i), grid, GetItemIndexFromGridIndex(i));
                if (contentControl != null)
                {
                    this.AddToGrid(grid, i, contentControl);
                }
            }
        }

        protected void InvokeOnChange()
        {
            onChangeAction.Invoke();
        }

        private ConfigItemInterface GetItemFromGridIndex(int gridIndex)
        {
            return GetItems()[GetItemIndexFromGridIndex(gridIndex)];
        }

        /// <summary>
        /// Reverses the order: with 4 items, grid index 0 maps to item 3 and grid index 3 maps to
        /// item 0.
        /// </summary>
        protected int GetItemIndexFromGridIndex(int gridIndex)
        {
            return GetItems().Count - (gridIndex + 1);
        }
        
        /// <summary>
        /// Uses the same formula as the reverse mapping, because the mapping is its own inverse.
        /// </summary>
        protected int GetGridIndexFromItemIndex(int itemIndex)
        {
            return GetItems().Count - (itemIndex + 1);
        }

        protected virtual List<ConfigItemInterface> GetItems()
        {
            return Config.GetItems();
        }
        
        private void AddToGrid(Grid grid, int gridIndex, ContentControl contentControl)
        {
            grid.Children.Add(contentControl);
            Grid.SetRow(contentControl, GetRowFromGridIndex(gridIndex));
        }
        
        /// <summary>
        /// Row 0 is the spacer, content rows are odd (1, 3, 5, …) and separator rows are even.
        /// </summary>
        protected int GetRowFromGridIndex(int gridIndex)
        {
            return 2 * gridIndex + 1;
        }
 
        private Grid CreateGrid()
        {
            Grid grid = new Grid();

            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Pixel);
            grid.RowDefinitions.Add(rowDefinition);

            // Each item adds a content row and a separator row, and the last separator is 20px
            // instead of 1. For example, 3 items give 7 rows: 1px, content, 1px, content, 1px,
            // content, 20px.
            for (int i = 0; i < GetItems().Count; i++)
            {
                rowDefinition = new RowDefinition();
                rowDefinition.Height = GetGridRowHeight(i);
                grid.RowDefinitions.Add(rowDefinition);

                rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(GetItems().Count - 1 == i ? 20 : 1, GridUnitType.Pixel);
                grid.RowDefinitions.Add(rowDefinition);

                // The type check is exact, so only ConfigStageControl itself skips the border
                // lines; a subclass of it would still draw them.
                if (!(GetType() == typeof(ConfigStageControl))) { 
                    // The top line is drawn only once, bottom-aligned in spacer row 0 above the
                    // first grid row.
                    if (i == 0)
                    {
                        Border topBorder = new Border();
                        topBorder.VerticalAlignment = VerticalAlignment.Bottom;
                        topBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        topBorder.BorderThickness = new Thickness(0.5);
                        topBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128));
                        grid.Children.Add(topBorder);
                        Grid.SetRow(topBorder, GetRowFromGridIndex(i) - 1);
                    }

                    // Draws a line at the top of the separator row below each item.
                    Border belowBorder = new Border();
                    belowBorder.VerticalAlignment = VerticalAlignment.Top;
                    belowBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                    belowBorder.BorderThickness = new Thickness(0.5);
                    belowBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128));
                    grid.Children.Add(belowBorder);
                    Grid.SetRow(belowBorder, GetRowFromGridIndex(i) + 1);
                }
            }

            // Replaces whatever the target control held before, so each Build discards the
            // previous grid.
            targetControl.Content = grid;
            return grid;
        }

        protected virtual GridLength GetGridRowHeight(int index)
        {
            // Star height is 100 divided by the item count, times the item's Span. With 4 items, a
            // span of 1 gives 25* and a span of 2 gives 50*, so rows share the height in
            // proportion to Span.
            return new GridLength(100d / GetItems().Count *  GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Star);
        }
    }
}
