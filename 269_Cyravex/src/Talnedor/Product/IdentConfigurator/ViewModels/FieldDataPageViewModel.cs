/*
 * Exposes the field data page's options as view model properties and keeps plain snapshot values
 * copied from them. Each option property carries a core option name and a display type in its
 * attribute. After Refresh subscribes to the core's ModelChanged event, every model change copies
 * the selected values into the snapshot properties and raises change notifications for them; Reset
 * unsubscribes. The selected target decides whether the input and result snapshots come from the
 * speed options or the data volume options. The snapshots are joined into ImageId, which keys the
 * image for the current state.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class FieldDataPageViewModel : IdentPageViewModel, IImageWithId
{
    public FieldDataPageViewModel(IUserSelectionConfiguratorCore core)
        : base(core, core.GetPage("FieldDataPage"), "RfidConfigurator",
            "/Talnedor.Product;component/IdentConfigurator/Views/Icons/")
    {
    }

    /// <summary>
    /// Snapshot of BlockOption, written only by RestoreValues; 0 when nothing is selected.
    /// </summary>
    public int Block { get; private set; }

    [UserSelectionIntegerOption("BlockOption", NumberOptionDisplayTypes.ValueOnly)]
    public NumberOptionViewModel BlockOption { get; set; }

    [UserSelectionDoubleOption("BOption", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel BOption { get; set; }

    [UserSelectionDoubleOption("DataVolume", DoubleOptionDisplayTypes.All)]
    public DoubleOptionViewModel DataVolumeOption { get; set; }

    /// <summary>
    /// Snapshot of KReadOption; NaN when nothing is selected.
    /// </summary>
    public double KRead { get; private set; }

    [UserSelectionDoubleOption("KRDOption", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel KReadOption { get; set; }

    public double KWrite { get; private set; }

    [UserSelectionDoubleOption("KWROption", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel KWriteOption { get; set; }

    /// <summary>
    /// Taken from the integer option LxOption, so it is 0 rather than NaN when nothing is selected.
    /// </summary>
    public double Lx { get; private set; }

    [UserSelectionIntegerOption("LxOption", NumberOptionDisplayTypes.ValueOnly)]
    public NumberOptionViewModel LxOption { get; set; }

    /// <summary>
    /// Snapshot of MemSizeOption; 0 when nothing is selected.
    /// </summary>
    public int MemSize { get; private set; }

    [UserSelectionIntegerOption("MemsizeOption", NumberOptionDisplayTypes.ValueOnly)]
    public NumberOptionViewModel MemSizeOption { get; set; }

    [UserSelectionDoubleOption("NResRead", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel NResReadOption { get; set; }

    [UserSelectionDoubleOption("NResWrite", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel NResWriteOption { get; set; }

    public override IdentPageType PageType => IdentPageType.RfidPage;

    [UserSelectionDoubleOption("ProcessingTimeRead", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel ProcessingTimeReadOption { get; set; }

    [UserSelectionDoubleOption("ProcessingTimeWrite", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel ProcessingTimeWriteOption { get; set; }

    [UserSelectionDoubleOption("ReadData", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel ReadDataVolumeOption { get; set; }

    [UserSelectionDoubleOption("ReadSpeed", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel ReadSpeedOption { get; set; }

    /// <summary>
    /// Comes from NResReadOption for the speed target and from VResReadOption for any other target.
    /// </summary>
    public double ResRead { get; private set; }

    public double ResWrite { get; private set; }

    [UserSelectionTextOption("SaOption", OptionStringDisplayTypes.QuantityLevel)]
    public TextOptionViewModel SaOption { get; set; }

    [UserSelectionTextOption("FieldDataReaderMlfb", OptionStringDisplayTypes.ValueOnly)]
    public TextOptionViewModel SelectedReaderOption { get; set; }

    /// <summary>
    /// The raw text value of SelectedTargetOption, which RestoreValues compares against the speed
    /// target key.
    /// </summary>
    public string SelectedSource { get; private set; }

    [UserSelectionTextOption("SelectedTarget", OptionStringDisplayTypes.ValueUnitOnly)]
    public TextOptionViewModel SelectedTargetOption { get; set; }

    [UserSelectionTextOption("FieldDataTransponderMlfb", OptionStringDisplayTypes.ValueOnly)]
    public TextOptionViewModel SelectedTransponderOption { get; set; }

    [UserSelectionIntegerOption("SgOption", NumberOptionDisplayTypes.ValueOnly)]
    public NumberOptionViewModel SgOption { get; set; }

    [UserSelectionDoubleOption("Speed", DoubleOptionDisplayTypes.All)]
    public DoubleOptionViewModel SpeedOption { get; set; }

    public double TRead { get; private set; }

    [UserSelectionDoubleOption("t_ByteRDOption", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel TReadOption { get; set; }

    public double TWrite { get; private set; }

    [UserSelectionDoubleOption("T_ByteWROption", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel TWriteOption { get; set; }

    /// <summary>
    /// The speed value for the speed target, or the data volume for any other target.
    /// </summary>
    public double UserInput { get; private set; }

    [UserSelectionDoubleOption("VResRead", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel VResReadOption { get; set; }

    [UserSelectionDoubleOption("VResWrite", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel VResWriteOption { get; set; }

    [UserSelectionDoubleOption("WriteData", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel WriteDataVolumeOption { get; set; }

    [UserSelectionDoubleOption("WriteSpeed", DoubleOptionDisplayTypes.ValueOnly)]
    public DoubleOptionViewModel WriteSpeedOption { get; set; }

    /// <summary>
    /// RestoreValues runs before the notifications so that bound listeners read the new snapshot
    /// values, not the previous ones.
    /// </summary>
    private void Core_ModelChanged()
    {
        RestoreValues();
        RaisePropertyChanged(nameof(Block));
        RaisePropertyChanged(nameof(UserInput));
        RaisePropertyChanged(nameof(SelectedSource));
        RaisePropertyChanged(nameof(MemSize));
        RaisePropertyChanged(nameof(TRead));
        RaisePropertyChanged(nameof(TWrite));
        RaisePropertyChanged(nameof(KRead));
        RaisePropertyChanged(nameof(KWrite));
        RaisePropertyChanged(nameof(ResRead));
        RaisePropertyChanged(nameof(ResWrite));
        RaisePropertyChanged(nameof(Lx));
    }

    public override void Refresh()
    {
        base.Refresh();

        // Snapshots are refreshed only from this subscription onward; until the first model change
        // they keep their earlier values.
        Core.ModelChanged += Core_ModelChanged;
    }

    public override void Reset()
    {
        // The handler is detached first, so model changes no longer update this page's snapshot
        // once it is reset.
        Core.ModelChanged -= Core_ModelChanged;

        base.Reset();
    }

    /// <summary>
    /// Integer snapshots fall back to 0 and double snapshots fall back to NaN, so a missing double
    /// shows up as NaN in ImageId instead of looking like a real zero.
    /// </summary>
    public void RestoreValues()
    {
        Lx = LxOption.SelectedValue ?? default;
        MemSize = MemSizeOption.SelectedValue ?? default;
        Block = BlockOption.SelectedValue ?? default;
        TRead = TReadOption.SelectedValue ?? double.NaN;
        TWrite = TWriteOption.SelectedValue ?? double.NaN;
        KRead = KReadOption.SelectedValue ?? double.NaN;
        KWrite = KWriteOption.SelectedValue ?? double.NaN;
        SelectedSource = SelectedTargetOption.SelectedValue;
        // For example, when the target is the speed key, UserInput comes from SpeedOption and the
        // results come from the NRes options. Any other value, null included, takes the data
        // volume and VRes branch.
        if (SelectedSource == "RfidConfigurator.FieldData.Target.Speed")
        {
            UserInput = SpeedOption.SelectedValue ?? double.NaN;
            ResRead = NResReadOption.SelectedValue ?? double.NaN;
            ResWrite = NResWriteOption.SelectedValue ?? double.NaN;
        }
        else
        {
            UserInput = DataVolumeOption.SelectedValue ?? double.NaN;
            ResRead = VResReadOption.SelectedValue ?? double.NaN;
            ResWrite = VResWriteOption.SelectedValue ?? double.NaN;
        }
    }

    /// <summary>
    /// The field order is fixed. Doubles are formatted with the current culture, and a null
    /// SelectedSource leaves an empty field. For example, Lx 2, MemSize 64 and TRead 0.5 start the
    /// key as "2;64;0.5;" with a dot separator.
    /// </summary>
    public string ImageId => $"{Lx};{MemSize};{TRead};{SelectedSource};{TWrite};{KWrite};{KRead};{Block};{UserInput};{ResRead};{ResWrite}";
}
