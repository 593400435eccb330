/*
 * Label control whose text is set only after construction, through SetContent.
 */
namespace JalsaLix.Views.Items;

public partial class TextLabel
{

    public TextLabel()
    {
        InitializeComponent();
    }

    public void SetContent(string content)
    {
        TextBlock.Text = content;
    }
}
