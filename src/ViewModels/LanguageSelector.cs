/*
 * Keeps one shared drop-down offering English and German, and switches the interface culture when
 * the choice changes. A change sets the thread and resource cultures and rebuilds the drop-down
 * with translated names. It then lays out every section again, reactivates the active one and
 * refreshes the texts of the main windows.
 */
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.ViewModels;

public class LanguageSelector
{
    
    private static LanguageSelector? _instance;
    public Select View { get; private set; }

    private LanguageSelector()
    {
        InitView();
    }

    public static LanguageSelector GetInstance()
    {
        _instance ??= new LanguageSelector();
        return _instance;
    }

    private void InitView()
    {
        
        CultureInfo currentCultureInfo = Thread.CurrentThread.CurrentUICulture;
        List<SelectItem> languages = new()
        {
            new SelectItem(Resources.LanguageSelector_LanguageEnglish, true),
            new SelectItem(Resources.LanguageSelector_LanguageGerman, true),
        };
        // Any UI culture name starting with "de", such as de-AT, selects German, and all others
        // select English. The Select sets its index before the handler is added, so building the
        // drop-down triggers no change.
        View = new Select(languages, currentCultureInfo.Name.IndexOf("de", StringComparison.Ordinal) == 0 ? 1 : 0);
        View.OnChange((sender, args) =>
        {
            if (View.GetSelectedIndex() == 0)
            {
                ChangeLanguage("en-EN");
            }
            else if (View.GetSelectedIndex() == 1)
            {
                ChangeLanguage("de-DE");
            }
            else
            {
                throw new Exception("Missing implementation");
            }
        });
    }

    private void ChangeLanguage(string cultureName)
    {
        CultureInfo cultureInfo = new CultureInfo(cultureName);
        Thread.CurrentThread.CurrentCulture = cultureInfo; 
        Thread.CurrentThread.CurrentUICulture = cultureInfo; 
        Resources.Culture = cultureInfo;
        // The rebuild replaces View with a new Select, so callers must fetch View again instead of
        // keeping the old instance.
        InitView();
        foreach (var section in Section.GetInstance().GetSections())
        {
            section.UpdateLayout();
        }
        Section.GetInstance().Activate(Section.GetInstance().ActiveSection);
        foreach (var window in Application.Current.Windows.OfType<WindowMain>())
        {
            window.UpdateTexts();
        }
    }
}
