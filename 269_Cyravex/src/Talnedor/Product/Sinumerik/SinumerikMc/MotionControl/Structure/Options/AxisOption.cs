/*
 * Base class for integer options that edit one axis count in the shared AxesModelMc. It fixes the
 * range at a minimum of 0 with a step of 1 and keeps the option visible and enabled. Value reads
 * and writes through the abstract model accessors that each subclass supplies. An option counts as
 * externally provided once the data provider reports connected axes of its AxisType.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using MotionControlAxisType = Cyravex.Plugin.MotionControl.AxisType;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal abstract class AxisOption : IntegerOption
{
    /// <summary>
    /// Used only for the connected-axis count. The limit checks go through Limits.
    /// </summary>
    private readonly ISinumerikMcDataProvider _dataProvider;

    protected AxisOption(ILocalizationService localizationService, AxesModelMc model, Device device, ISinumerikMcDataProvider dataProvider,
            AxisLimits axisLimits) : base(localizationService)
    {
        Limits = axisLimits;
        Model = model;
        Device = device;
        _dataProvider = dataProvider;
    }
    
    /// <summary>
    /// Uses the data provider rather than AxisLimits, so it can differ from the per-provider sum
    /// that the limit checks use.
    /// </summary>
    public int ConnectedAxisCount => _dataProvider.ConnectedAxisCount(Device, AxisType);

    protected Device Device { get; }
    public override bool Enabled => true;
    protected AxisLimits Limits { get; }
    public override int Min => 0;
    protected AxesModelMc Model { get; }
    public override int Step => 1;

    /// <summary>
    /// Holds no state of its own. Every read and write goes straight to the model field chosen by
    /// the subclass.
    /// </summary>
    public override int Value
    {
        get => GetValueFromModel();
        set => SetValueToModel(value);
    }

    /// <summary>
    /// Flips to true as soon as at least one axis of this type is connected to the device.
    /// </summary>
    public override bool ValueProvidedExternally => ConnectedAxisCount > 0;
    public override bool Visible => true;
    
    protected abstract MotionControlAxisType AxisType { get; }
    protected abstract int GetValueFromModel();
    protected abstract void SetValueToModel(int value);
}
