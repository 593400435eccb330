/*
 * Box frame with no behaviour beyond loading its markup.
 */
namespace JalsaLix.Views.Items.Box;

public partial class Base
{

    public Base()
    {
        InitializeComponent();
    }
}
