/*
 * Stand-ins for the few WPF types that the linked model files name: the preview's BitmapImage, the
 * sounds' ImageSource and Application.Current.FindResource, the pack:// scheme, and the Select that
 * DeviceSelector builds. They hold nothing, so the model compiles and runs without WPF.
 */
namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; } = new Application();

        static Application()
        {
            // WPF registers the pack scheme when it loads; the sounds' URIs need it.
            UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
        }

        public object FindResource(object key)
        {
            return new Media.ImageSource();
        }
    }
}

namespace System.Windows.Media
{
    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
    }
}

namespace JalsaLix.Models.View
{
    public class SelectItem
    {
        public SelectItem(string label)
        {
        }
    }
}

namespace JalsaLix.Views.Items.Box
{
}

namespace JalsaLix.Views.Items.Form
{
    public class Select
    {
        private readonly int selectedIndex;

        public Select(List<JalsaLix.Models.View.SelectItem> items, int selectedIndex)
        {
            this.selectedIndex = selectedIndex;
        }

        public int GetSelectedIndex()
        {
            return selectedIndex;
        }
    }
}
