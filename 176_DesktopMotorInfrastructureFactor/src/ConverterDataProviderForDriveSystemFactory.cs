/*
 * Creates the converter data provider for a drive-system axis from the same inputs as the
 * power-cable factory: supply voltage, the short-term fluctuation switch and percent, inverter
 * mounting and the inverter order number. These are combined with the frequency-converter database
 * adapter, and the result is typed as IConverterDataProvider rather than as the power-cable
 * interface.
 */
using System.Linq;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
namespace Desktop.Motor.Infrastructure.Factories;

public class ConverterDataProviderForDriveSystemFactory : IConverterDataProviderForDriveSystemFactory
{
	private readonly IReadOnlyProject _project;
	public IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
	public ConverterDataProviderForDriveSystemFactory(IReadOnlyProject project, IDBAdapterForFreqConv dbAdapterForFreqConv)
	{
		_project = project;
		DbAdapterForFreqConv = dbAdapterForFreqConv;
	}

	public IConverterDataProvider CreateConverterDataProvider(string axisId)
	{
		// A null project and an unknown axis id both lead to a null result.
		var axis = _project?.GetAxis(axisId);

		if (axis == null)
			return null;

		var supplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value; //motor can't be external, no need for "GetSupplyVoltage"

		var motor = axis.GetMotor();
		var serviceInputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());

		// Mounting falls back to Unknown when no geared dimensioning specifications or motor dim
		// specs can be read.
		var invertMounting = serviceInputReader.ReadGearedDimensioningSpecifications()?.MotorDimSpecs?.InverterMounting ?? Shared.Motor.DomainModel.Enums.InverterMounting.Unknown;
		var n500B = motor?.GetArticlesFromConverterContainer4DriveSystem().FirstOrDefault(a => a.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct);
		var isShortTermFluctuation = axis.GetPortfolioSettings().GetShortTermFluctuationsEnabled();
		// Disabled fluctuations send 0 whatever percent is stored, while enabled ones send the
		// stored percent unchanged.
		var shortTermFluctuationPercentRad = 0;
		if (isShortTermFluctuation)
		{
			shortTermFluctuationPercentRad = axis.GetPortfolioSettings().GetShortTermFluctationPercent();
		}
		return new ConverterDataProviderForDriveSystem(DbAdapterForFreqConv, supplyVoltage, isShortTermFluctuation, shortTermFluctuationPercentRad, invertMounting, n500B?.OrderNumberWithoutShortOptions);
	}
}
