/*
 * Lets the user pick a colour either from a predefined set or from a picker seeded with the
 * current colour. A Select switches which of the two is shown and which one GetSelectedColor reads
 * from. The predefined set starts out active and the picker hidden. Picking a predefined colour
 * clicks the save button itself, so the handler attached through OnSave runs at once.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.ViewModels.Sections.Configurator;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using Button = JalsaLix.Views.Items.Button;
using SelectColorFromPicker = JalsaLix.Views.Items.SelectColorFromPicker;

namespace JalsaLix.Views.Sections.Configurator
{
    /// <summary>
    /// Interaction logic for SelectColorPopup.xaml
    /// </summary>
    public partial class SelectColorPopup : UserControl
    {
        private Button saveButton;
        private SelectColorFromPredefined selectColorFromPredefined;
        private SelectColorFromPicker selectColorFromPicker;
        /// <summary>
        /// Always points to one of the two selectors. GetSelectedColor delegates to it.
        /// </summary>
        private SelectColorInterface activeColorSelector;
        
        public SelectColorPopup(Color selectedColor)
        {
            InitializeComponent();

            List<SelectItem> selectList = new List<SelectItem>();
            selectList.Add(new SelectItem(Properties.Resources.SectionConfigurator_SelectColorPopup_ChooseFromDefaultColors));
            selectList.Add(new SelectItem(Properties.Resources.SectionConfigurator_SelectColorPopup_ChooseACustomColor));
            
            var selectColorType = new Select(selectList);
            selectColorType.Margin = new Thickness(0, 0, 0, 20);
            SelectColorStackPanel.Children.Add(selectColorType);

            // The handler reads both selector fields only when it runs, so they must be assigned
            // before the first change event. They are assigned further down in the constructor.
            selectColorType.OnChange((sender, args) =>
            {
                if (selectColorType.GetSelectedIndex() == 0)
                {
                    activeColorSelector = selectColorFromPredefined;
                    selectColorFromPredefined.Show();
                    selectColorFromPicker.Hide();
                }
                else if (selectColorType.GetSelectedIndex() == 1)
                {
                    activeColorSelector = selectColorFromPicker;
                    selectColorFromPredefined.Hide();
                    selectColorFromPicker.Show();
                }
                else
                {
                    // Only two items were added to the list, so any other index ends up here.
                    throw new System.Exception("Missing implementation");
                }
            });

            selectColorFromPredefined = new SelectColorFromPredefined((Color color) =>
            {
                // The saveButton field is read when a colour is picked, by which time the
                // constructor has already assigned it.
                saveButton.InvokeOnClick();
            });
            activeColorSelector = selectColorFromPredefined;
            SelectColorStackPanel.Children.Add(selectColorFromPredefined);

            // Only the picker receives selectedColor. The predefined set starts with no
            // preselection.
            selectColorFromPicker = new SelectColorFromPicker(selectedColor);
            SelectColorStackPanel.Children.Add(selectColorFromPicker);
            selectColorFromPicker.Hide();

            saveButton = new Button();
            ControlStackPanel.Children.Add(saveButton);
            saveButton.SetContent(Properties.Resources.SectionConfigurator_SelectColorPopup_SaveButton);
        }

        public void OnSave(RoutedEventHandler handler)
        {
            // Adds the handler to the save button, so it runs both on a manual click and on the
            // click caused by a predefined colour choice.
            saveButton.OnClick(handler);
        }

        public Color GetSelectedColor()
        {
            return activeColorSelector.GetSelectedColor();
        }
    }
}
