/*
 * Shows a gallery of ready-made configurations for one device variant and one operating mode, with
 * a device selector and a mode selector at the top. The current variant and mode live in two
 * fields. Changing either selector updates its field and rebuilds the whole preview panel, and
 * activating the section rebuilds it as well. GenerateConfigs decides which template generators
 * apply to the current pair, and each Config it returns becomes one Preview card.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.View;
using JalsaLix.ViewModels.Sections;
using JalsaLix.Views.Items.Form;
using JalsaLix.ViewModels;

namespace JalsaLix.Views.Sections.Templates;
using Device = JalsaLix.Models.Configurator.Config.Device;

public partial class Base : AbstractSection
{
    private DeviceSelector deviceSelector;
    private Select modeSelector;
    private DeviceVariantEnum deviceVariantEnum;
    private ModeEnum modeEnum;
    
    /// <summary>
    /// The zero value of each enum means "not given" and is replaced: the variant by the device
    /// default and the mode by AUTOSCALE. Both fields must be settled before InitSelectors, which
    /// uses them to preselect the two selectors.
    /// </summary>
    public Base(DeviceVariantEnum deviceVariantEnum = default(DeviceVariantEnum), ModeEnum modeEnum = default(ModeEnum))
    {
        if (deviceVariantEnum == default(DeviceVariantEnum))
            deviceVariantEnum = Device.DefaultVariant;
        this.deviceVariantEnum = deviceVariantEnum;
        
        if (modeEnum == default(ModeEnum))
            modeEnum = ModeEnum.AUTOSCALE;
        this.modeEnum = modeEnum;
            
        InitializeComponent();
        InitSelectors();
    }

    /// <summary>
    /// Copies the current selections, so the duplicate opens on the same variant and mode.
    /// </summary>
    public override AbstractSection? DuplicateStateful()
    {
        return new Base(deviceVariantEnum, modeEnum);
    }

    private void InitSelectors()
    {
        deviceSelector = new DeviceSelector(deviceVariantEnum);
        deviceSelector.View.OnChange((sender, args) =>
        {
            deviceVariantEnum = deviceSelector.GetSelected().Variant;
            RebuildPreviews();
        });
        DeviceSelectorContent.Content = deviceSelector.View;

        // The list order defines how a select index maps to a mode. It is used both for the
        // initial index and for reading the user's choice back. A mode missing from this list
        // would make IndexOf return -1.
        var modes = new List<ModeEnum>();
        modes.Add(ModeEnum.AUTOSCALE);
        modes.Add(ModeEnum.FILLING_LEVEL);
        modes.Add(ModeEnum.SIGNAL_TOWER);
        var modesSelectItems = new List<SelectItem>();
        foreach (var modeItem in modes)
            modesSelectItems.Add(new SelectItem(Mode.GetLabel(modeItem), true));
        modeSelector = new Select(modesSelectItems, modes.IndexOf(modeEnum));
        modeSelector.OnChange((sender, args) =>
        {
            modeEnum = modes[modeSelector.GetSelectedIndex()];
            RebuildPreviews();
        });
        ModeSelectorContent.Content = modeSelector;
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);
        
        context.SectionContext.GetTitle().Content = Properties.Resources.SectionTemplates_Title;
        
        RebuildPreviews();
    }

    private void RebuildPreviews()
    {
        // Clearing first makes each rebuild replace the cards instead of adding to them.
        PreviewPanel.Children.Clear();
        
        foreach (var configItem in GenerateConfigs())
        {
            PreviewPanel.Children.Add(new Preview(configItem));
        }
    }

    /// <summary>
    /// Builds the template list for the current pair through independent mode checks. Signal tower:
    /// nine-segment variants get template 1, fifteen-segment variants get template 2, and siren
    /// variants also get template 3. So NINE_SEGMENTS_WITH_SIREN yields two configs, and a variant
    /// outside these four yields none. Autoscale: templates 1 to 3 for every variant, plus 4 and 5
    /// for fifteen-segment variants, giving 3 or 5. Filling level: template 1 only.
    /// </summary>
    private List<Config> GenerateConfigs()
    {
        var configs = new List<Config>();

        if (modeEnum == ModeEnum.SIGNAL_TOWER)
        {
            var generator = new SignalTower();

            if (deviceVariantEnum == DeviceVariantEnum.NINE_SEGMENTS || deviceVariantEnum == DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN)
            {
                configs.Add(generator.GenerateTemplate1(Device.GetFromVariant(deviceVariantEnum)));
            }

            if (deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS || deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN)
            {
                configs.Add(generator.GenerateTemplate2(Device.GetFromVariant(deviceVariantEnum)));
            }

            if (deviceVariantEnum == DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN || deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN)
            {
                configs.Add(generator.GenerateTemplate3(Device.GetFromVariant(deviceVariantEnum)));
            }
        }
        
        if (modeEnum == ModeEnum.AUTOSCALE)
        {
            var generator = new Autoscale();
            
            configs.Add(generator.GenerateTemplate1(Device.GetFromVariant(deviceVariantEnum)));
            configs.Add(generator.GenerateTemplate2(Device.GetFromVariant(deviceVariantEnum)));
            configs.Add(generator.GenerateTemplate3(Device.GetFromVariant(deviceVariantEnum)));

            if (deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS || deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN)
            {
                configs.Add(generator.GenerateTemplate4(Device.GetFromVariant(deviceVariantEnum)));
                configs.Add(generator.GenerateTemplate5(Device.GetFromVariant(deviceVariantEnum)));
            }
        }

        if (modeEnum == ModeEnum.FILLING_LEVEL)
        {
            var generator = new FillingLevel();
            
            configs.Add(generator.GenerateTemplate1(Device.GetFromVariant(deviceVariantEnum)));
        }

        return configs;
    }
}
