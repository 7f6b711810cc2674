/*
 * Gathers the converter data that power-cable sizing of a drive-system axis needs and wraps it in
 * a ConverterDataProviderForDriveSystem backed by the frequency-converter database. The supply
 * voltage and the short-term fluctuation settings come from the axis' portfolio settings. The
 * inverter mounting is read from the geared dimensioning specifications through
 * ServiceInputReaderFromAdapter, and the inverter order number comes from the motor's drive-system
 * converter container. An unknown axis id yields null.
 */
using System.Linq;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
namespace Desktop.Motor.Infrastructure.Factories;

public class ConverterDataForDriveSystemPowerCablesFactory : IConverterDataForDriveSystemPowerCablesFactory
{
	private readonly IReadOnlyProject _project;
	private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
	public ConverterDataForDriveSystemPowerCablesFactory(IReadOnlyProject project, IDBAdapterForFreqConv dbAdapterForFreqConv)
	{
		_project = project;
		DbAdapterForFreqConv = dbAdapterForFreqConv;
	}

	public IConverterDataForPowerCables GetConverterDataForPowerCables(string axisId)
	{
		var axis = _project.GetAxis(axisId);
		if (axis == null)
			return null;

		var supplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value; //motor can't be external, no need for "GetSupplyVoltage"

		var motor = axis.GetMotor();
		var serviceInputReader = new ServiceInputReaderFromAdapter(axis, motor);
		// If the geared specifications or their motor dim specs cannot be read, the mounting is
		// passed on as Unknown.
		var invertMounting = serviceInputReader.ReadGearedDimensioningSpecifications()?.MotorDimSpecs?.InverterMounting ?? Shared.Motor.DomainModel.Enums.InverterMounting.Unknown;
		// With no motor or no primary-product (inverter) article, a null order number is passed to the provider.
		var n500B = motor?.GetArticlesFromConverterContainer4DriveSystem().FirstOrDefault(a => a.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct);
		var isShortTermFluctuation = axis.GetPortfolioSettings().GetShortTermFluctuationsEnabled();
		// The percent stays 0 unless fluctuations are enabled. A stored percent of, say, 10
		// reaches the provider only when the switch is on; otherwise 0 is passed.
		var shortTermFluctuationPercentRad = 0;
		if (isShortTermFluctuation)
		{
			shortTermFluctuationPercentRad = axis.GetPortfolioSettings().GetShortTermFluctationPercent();
		}
		return new ConverterDataProviderForDriveSystem(DbAdapterForFreqConv, supplyVoltage, isShortTermFluctuation, shortTermFluctuationPercentRad, invertMounting, n500B?.OrderNumberWithoutShortOptions);
	}


}
