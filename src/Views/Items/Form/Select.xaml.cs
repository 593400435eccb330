/*
 * Generic drop-down that takes its items and starting index at construction. Handlers added
 * through OnChange run on user changes and on TriggerOnChange.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalsaLix.Models.View;

namespace JalsaLix.Views.Items.Form;

public partial class Select
{

    public Select(List<SelectItem> items, int selectedIndex = 0)
    {
        InitializeComponent();
        TheComboBox.ItemsSource = items;
        TheComboBox.SelectedIndex = selectedIndex;
    }
    
    public void OnChange(SelectionChangedEventHandler onChangeHandler)
    {
        TheComboBox.SelectionChanged += onChangeHandler;
    }
    
    public void TriggerOnChange()
    {
        // The removed and added lists are empty, so handlers learn the choice only through
        // GetSelectedIndex.
        var args = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<ComboBoxItem>(), new List<ComboBoxItem>());
        TheComboBox.RaiseEvent(args);
    }

    public int GetSelectedIndex()
    {
        return TheComboBox.SelectedIndex;
    }
}
