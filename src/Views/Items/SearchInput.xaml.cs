/*
 * A user control with no behaviour of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace JalsaLix.Views.Items
{
    /// <summary>
    /// Interaction logic for SearchInput.xaml
    /// </summary>
    public partial class SearchInput : UserControl
    {
        public SearchInput()
        {
            InitializeComponent();
        }
    }
}
