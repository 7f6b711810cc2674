/*
 * Axis option for the model's ExternalPlcAuxiliaryAxes count. Its header receives two arguments,
 * computed once when it is constructed. The first is the maximum total axes of the MCU for the
 * selected PPU. The second is the wrapped device's available axes and spindles, floored at zero.
 * It keeps its own references to the device and data provider to answer ConnectedAxisCount, and
 * Max is int.MaxValue, so the header limit is shown but never enforced.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

internal class ExternalPlcAuxiliaryAxisOption : AxisOption
{
	private readonly Device _device;
	private readonly ISinumerikOneDataProvider _dataProvider;
	/// <summary>
	/// The empty array exists only until the constructor assigns the computed arguments.
	/// </summary>
	protected override object[] HeaderTextArgs { get; } = Array.Empty<object>();

	public ExternalPlcAuxiliaryAxisOption(
		ILocalizationService localizationService,
		AxesModelOne model,
		Device device,
		ISinumerikOneDataProvider dataProvider,
		AxisLimits axisLimits,
		IPersistence persistence
	) : base(localizationService, model, device, dataProvider, axisLimits)
	{
		_device = device;
		_dataProvider = dataProvider;

		// Evaluated once. Later changes in persistence appear only in an instance created
		// afterwards.
		HeaderTextArgs = GetHeaderTextArgs(persistence);
	}

	private static object[] GetHeaderTextArgs(IPersistence persistence)
	{
		var numberOfAxesTotal = BasicDeviceTypeHelper.GetMaximumAxesTotalOfMcu(persistence.LoadFilterSoftwareModel().SelectedPpu);
		// A negative count of available axes and spindles is shown as 0.
		return new object[] { numberOfAxesTotal, Math.Max(0, persistence.WrappedDevice.CalculateAvailableAxesAndSpindlesCount()) };
	}

	/// <summary>
	/// Same lookup as the base class, but using the device and data provider captured by this
	/// class.
	/// </summary>
	public override int ConnectedAxisCount => _dataProvider.ConnectedAxisCount(_device, AxisType);

	protected override AxisType AxisType => AxisType.ExternalPlcAuxiliaryAxis;

	public override bool Enabled => true;
	protected override string HeaderId => "Sinumerik.MotionControl.SinumerikOne.ExternalPlcAuxiliaryAxis.Header";
	public override int Max => int.MaxValue;
	public override int Min => 0;
	public override int Step => 1;

	protected override int GetValueFromModel()
	{
		return Model.ExternalPlcAuxiliaryAxes;
	}

	protected override void SetValueToModel(int value)
	{
		Model.ExternalPlcAuxiliaryAxes = value;
	}
}
