using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Factories;

/// <summary>
/// Builds configuration result providers for linear motors; each call pairs the shared configurator
/// with a freshly built config input.
/// </summary>
public class ConfigurationResultsProviderFactory : IConfigurationResultsProviderFactory
{
	private readonly IReadOnlyProject _project;
	private IConfigurator Configurator { get;}
	private IConfigInputBuilderFactory ConfigInputBuilderFactory { get;}
	private ISizerGlobalization              SizerGlobalization { get; }
	public ConfigurationResultsProviderFactory(IReadOnlyProject project, IConfigurator configurator, IConfigInputBuilderFactory configInputBuilderFactory, ISizerGlobalization globalization)
	{
		_project = project;
		Configurator = configurator;
		ConfigInputBuilderFactory = configInputBuilderFactory;
		SizerGlobalization = globalization;
	}

	public IMotorConfigurationResultsProvider CreateForLinearMotor4CurrentConfig(string axisId, LinearMotorProductDataId linearMotorProductDataId, IOrderNumbers orderNumbersFromConfiguration)
	{
		// The culture is read at call time, so the config input follows the culture active when
		// the provider is created, not when the factory was built.
		return new MotorConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForLinearMotor4CurrentConfig(axisId, linearMotorProductDataId, orderNumbersFromConfiguration, SizerGlobalization.GetCurrentCulture()));
	}
}
