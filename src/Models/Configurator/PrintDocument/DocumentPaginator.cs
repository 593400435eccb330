/*
 * Builds every print page up front from configurator views and hands them to WPF printing or XPS
 * writing. A configuration that is not in individual mode yields one PrintConfigStagePage, while
 * individual mode yields one PrintStateStagePage per state. Each page is an already laid-out Grid,
 * so GetPage only wraps an existing visual.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Views.Sections.Configurator;

namespace JalsaLix.Models.Configurator.PrintDocument;

public class DocumentPaginator : System.Windows.Documents.DocumentPaginator
{
    private readonly List<Grid> pages = new();

    /// a4 size in pixel @ 96 PPI = 96 pixel per inch, a4=210mm*297mm, 210mm=8,267inch*96=793.70pixel, 297mm=11.693inch*96px=1122.52pixel
    /// margin should be in world unit, 96 pixel per inch = 3.78 pixel per millimetre, so printed page size will be slightly bigger
    public DocumentPaginator(Config.Config config)
    {
        if (config.GetMode() != ModeEnum.INDIVIDUAL)
        {
            pages.Add(
                BuildPageFromView(
                    new PrintConfigStagePage(config)
                )
            );
        }
        else
        {
            List<State> states = new List<State>(config.GetStates());
            // Reverse works on this copy, so pages come out opposite to the order GetStates
            // returns while the configuration keeps its own order.
            states.Reverse();

            foreach (State state in states)
            {
                pages.Add(
                    BuildPageFromView(
                        new PrintStateStagePage(config, state)
                    )
                );
            }
        }
    }

    public override DocumentPage GetPage(int pageNumber)
    {
        return new DocumentPage(pages[pageNumber], PageSize, new Rect(0, 0, 10, 10), new Rect());
    }

    public override bool IsPageCountValid => true;

    public override int PageCount => pages.Count;

    public override IDocumentPaginatorSource Source => null;

    public override Size PageSize
    {
        // Width is 297 mm and height 210 mm at 96 pixels per inch, so pages are A4 landscape; the
        // setter throws, so the size stays fixed.
        get => new(1122.51968503937, 793.7007874015748);
        set => throw new Exception("Missing implementation");
    }

    private Grid BuildPageFromView(UserControl view)
    {
        var printPage = new Grid
        {
            Margin = new Thickness(20)
        };

        printPage.Children.Add(view);

        // The grid is never shown on screen, so it gets its layout here; without measuring and
        // arranging, the printed page would have no laid-out content.
        printPage.Measure(PageSize);
        printPage.Arrange(new Rect(new Point(), PageSize));
        printPage.Measure(PageSize);
        printPage.UpdateLayout();

        return printPage;
    }
}
