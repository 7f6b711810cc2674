/*
 * Double option that edits CncRam on AxesModelOne. Its step is the CNC RAM extension size for the
 * persisted selected PPU, fixed at construction. Written values are rounded up to the next
 * multiple of that step, and the number of displayed decimals depends on whether the step is
 * whole.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using System;

class CncMemoryOption : DoubleOption
{
	private readonly AxesModelOne _model;

	public CncMemoryOption(ILocalizationService localizationService, AxesModelOne model, IPersistence persistence, IGenericJsonLoader loader) : base(localizationService)
	{
		_model = model;

		var selectedPpu = persistence.LoadFilterSoftwareModel().SelectedPpu;
		// Read once, so a later PPU change only takes effect in a new instance. The view model
		// creates a new instance on every options update.
		Step = BasicDeviceTypeHelper.GetCncRamExtensionSize(loader, selectedPpu);
	}

	public override bool Enabled => true;
	protected override string HeaderId => "Sinumerik.MotionControl.CncMemory.Header";
	public override bool Visible => true;

	public override double Max => int.MaxValue;
	public override double Min => 0;

	public override double Step { get; }

	public override int DecimalPlaces
	{
		get
		{
			// A whole step such as 2.0 shows 0 decimals. A fractional step such as 0.5 shows 1.
			return Math.Abs(Step - Math.Round(Step)) < double.Epsilon ? 0 : 1;
		}
	}

	public override double Value
	{
		get => _model.CncRam;
		set
		{
			// A step of zero or less stores the value unchanged, which also avoids dividing by
			// zero.
			if (Step <= 0)
			{
				_model.CncRam = value;
			}
			else
			{
				// Example with step 2: an input of 5 becomes Ceiling(2.5) * 2 = 6, while an input
				// of 4 stays 4.
				_model.CncRam = Math.Ceiling(value / Step) * Step;
			}
		}
	}

	public override bool ValueProvidedExternally => false;
}
