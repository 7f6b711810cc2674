/*
 * Base class for integer options that edit one axis count on a shared AxesModelOne. A subclass
 * supplies its AxisType and maps Value to a model field through GetValueFromModel and
 * SetValueToModel. The range starts at 0 with a step of 1. ConnectedAxisCount is asked of the data
 * provider on every read, and any connected axis marks the value as provided externally.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal abstract class AxisOption : IntegerOption
{
	private readonly ISinumerikOneDataProvider _dataProvider;

	protected Device Device { get; }
	protected AxisLimits Limits { get; }
	protected AxesModelOne Model { get; }
	public override int Min => 0;
	public override int Step => 1;
	public override bool Enabled => true;
	public override bool Visible => true;

	/// <summary>
	/// Virtual so that subclasses can resolve it differently. It is recomputed on every access, not
	/// cached.
	/// </summary>
	public virtual int ConnectedAxisCount => _dataProvider.ConnectedAxisCount(Device, AxisType);
	/// <summary>
	/// Turns true as soon as the data provider reports one or more connected axes of this type.
	/// </summary>
	public override bool ValueProvidedExternally => ConnectedAxisCount > 0;

	/// <summary>
	/// No range check happens here. Whatever the setter receives goes straight to the subclass's
	/// model field.
	/// </summary>
	public override int Value
	{
		get => GetValueFromModel();
		set => SetValueToModel(value);
	}

	protected AxisOption(
		ILocalizationService localizationService,
		AxesModelOne model,
		Device device,
		ISinumerikOneDataProvider dataProvider,
		AxisLimits axisLimits
	) : base(localizationService)
	{
		Limits = axisLimits;
		Model = model;
		Device = device;
		_dataProvider = dataProvider;
	}

	protected abstract AxisType AxisType { get; }

	protected abstract int GetValueFromModel();
	protected abstract void SetValueToModel(int value);
}
