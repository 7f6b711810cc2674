/*
 * Binds the properties page of the configurator. It holds yes/no options for explosion zones and
 * multitag mode, integer options for read distance and transponder memory, and text options for
 * system and transponder traits. A nested page for transponder and reader is built once in the
 * constructor. On every option change, after the base handling, a change notification for that
 * nested page is raised so bound views read it again.
 */
using System.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class PropertiesPageViewModel : IdentPageViewModel
{
    public PropertiesPageViewModel(IUserSelectionConfiguratorCore core)
        : base(core, core.GetPage("PropertiesPage"), "RfidConfigurator", "/Tst.Product;component/IdentConfigurator/Views/Icons/")
    {
        // Uses the base class's Core; it is already usable here because the base constructor has
        // run.
        TransponderAndReaderPage = new EmptyPageViewModel(Core, "TransponderAndReaderPage");
    }

    [UserSelectionBoolOption("ExplosionZone")]
    public YesNoOptionViewModel ExplosionZoneOption { get; set; }

    [UserSelectionBoolOption("MultitagMode")]
    public YesNoOptionViewModel MultitagModeOption { get; set; }

    /// <summary>
    /// An integer shown in millimetres with unit; transponder memory below is shown in bytes with
    /// unit.
    /// </summary>
    [UserSelectionIntegerOption("ReadDistance", NumberOptionDisplayTypes.MillimetersWithUnit)]
    public NumberOptionViewModel ReadDistanceOption { get; set; }

    [UserSelectionBoolOption("ReaderExplosionZone")]
    public YesNoOptionViewModel ReaderExplosionZoneOption { get; set; }

    [UserSelectionTextOption("System", OptionStringDisplayTypes.Property)]
    public TextOptionViewModel SystemOption { get; set; }

    public EmptyPageViewModel TransponderAndReaderPage { get; }

    [UserSelectionIntegerOption("TransponderMemory", NumberOptionDisplayTypes.BytesWithUnit)]
    public NumberOptionViewModel TransponderMemoryOption { get; set; }

    [UserSelectionTextOption("TransponderSize", OptionStringDisplayTypes.Property)]
    public TextOptionViewModel TransponderSizeOption { get; set; }

    [UserSelectionTextOption("TransponderTemperature", OptionStringDisplayTypes.Property)]
    public TextOptionViewModel TransponderTemperatureOption { get; set; }

    protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
    {
        base.OnOptionChanged(sender, e);
        // Runs after the base handling, so views re-read the nested page only once the option
        // change has been processed.
        RaisePropertyChanged(nameof(TransponderAndReaderPage));
    }
}
