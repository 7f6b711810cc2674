/*
 * Lets the user enter PLC memory and stores it in AxesModelOne.PlcRam. Each entry is rounded up to
 * the PLC RAM extension size for the PPU selected in the persisted filter software model. That
 * step is looked up once, at construction, so a PPU change takes effect only in a new instance.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal class PlcMemoryOption : DoubleOption
{
    private readonly AxesModelOne _model;

    public PlcMemoryOption(
        ILocalizationService localizationService, 
        AxesModelOne model,
        IPersistence persistence,
        IGenericJsonLoader loader)
        : base(localizationService) {
        _model = model;
        var selectedPpu = persistence.LoadFilterSoftwareModel().SelectedPpu;
        Step = BasicDeviceTypeHelper.GetPlcRamExtensionSize(loader, selectedPpu);
    }

    public override bool Enabled => true;

    protected override string HeaderId => "Sinumerik.MotionControl.PlcMemory.Header";

    public override bool Visible => true;

    public override double Max => int.MaxValue;

    public override double Min => 0;

    public override double Step { get; }
   
    public override int DecimalPlaces =>
        Math.Abs(Step - Math.Round(Step)) < double.Epsilon ? 0 : 1;

    public override double Value {
        get => _model.PlcRam;
        set {
            // A step of zero or less leaves nothing to round to, and dividing by zero would give
            // infinity or NaN, so the value is stored as entered.
            if (Step <= 0d) {
                _model.PlcRam = value;
                return;
            }

            // Rounds up to the next multiple: with Step 0.5, 1.2 becomes 1.5; with Step 2, 5
            // becomes 6; exact multiples stay unchanged.
            _model.PlcRam = Math.Ceiling(value / Step) * Step;
        }
    }

    public override bool ValueProvidedExternally => false;
}
