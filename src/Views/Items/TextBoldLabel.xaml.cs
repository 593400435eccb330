/*
 * Shows bold text, given at construction and replaceable through SetContent.
 */
namespace JalsaLix.Views.Items;

public partial class TextBoldLabel
{

    public TextBoldLabel(string text)
    {
        InitializeComponent();
        SetContent(text);
    }

    public void SetContent(string content)
    {
        TextBlock.Text = content;
    }
}
