/*
 * Builds a converter dimensioning calculator for one axis of the project. The supply voltage and
 * the ambient conditions for the frequency converter come from the axis' portfolio settings, and
 * the pulse frequency and the inverter order number come from its motor. All of these go to
 * ConverterDimensioningCalculatorForDriveSystem together with the frequency-converter database
 * adapter. An unknown axis id yields null instead of a calculator.
 */
using System.Linq;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories;

public class ConverterCurrentCalculatorForDriveSystemFactory : IConverterCurrentCalculatorForDriveSystemFactory
{
	private readonly IReadOnlyProject _project;
	public IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
	public ConverterCurrentCalculatorForDriveSystemFactory(IReadOnlyProject project, IDBAdapterForFreqConv dbAdapterForFreqConv)
	{
		_project = project;
		DbAdapterForFreqConv = dbAdapterForFreqConv;
	}

	public IConverterDimensioningCalculator GetConverterCurrentCalculator(string axisId)
	{
		var axis = _project.GetAxis(axisId);
		// Callers must handle null here, because no calculator is built for an axis id the project
		// does not know.
		if (axis == null)
			return null;

		var supplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value; //motor can't be external, no need for "GetSupplyVoltage"

		var motor = axis.GetMotor();
		// Takes the first primary-product (inverter) article of the drive-system converter container only; with no motor or no such article the order number
		// passed on is null.
		var n500B = motor?.GetArticlesFromConverterContainer4DriveSystem().FirstOrDefault(a => a.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct);
		var ambientConditions = axis.GetPortfolioSettings().GetAmbientConditions4FrequencyConverter();
		// When the axis has no motor, the pulse frequency falls back to 4 kHz.
		var pulseFrequency = motor?.GetPulseFrequency() ?? Shared.Motor.DomainModel.Enums.PulseFrequency.Pulse_4kHz;
		return new ConverterDimensioningCalculatorForDriveSystem(DbAdapterForFreqConv, supplyVoltage, ambientConditions, pulseFrequency, n500B?.OrderNumberWithoutShortOptions);
	}
}
