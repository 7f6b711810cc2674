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

	public IMotorConfigurationResultsProvider CreateForMotor(string axisId)
	{
		return new MotorConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForMotor(axisId, null, SizerGlobalization.GetCurrentCulture()));
	}

	/// <summary>
	/// Linear motors are configured with the dim specs stored at the axis' motor.
	/// </summary>
	public IMotorConfigurationResultsProvider CreateForLinearMotor(string axisId)
	{
		var linearMotorDimSpecs = _project?.GetAxis(axisId)?.GetMotor()?.GetLinearMotorDimSpecs();
		return new MotorConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForLinearMotor(axisId, linearMotorDimSpecs, null, SizerGlobalization.GetCurrentCulture()));
	}

	public IMotorConfigurationResultsProvider CreateForGearedMotor(string axisId)
	{
		return new MotorConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForGearedMotor(axisId, null, SizerGlobalization.GetCurrentCulture()));
	}

	/// <summary>
	/// The adapter gearbox and the motor behind it are configured from two inputs of the same axis.
	/// </summary>
	public IAdapterGearedMotorConfigurationResultsProvider CreateForAdapterGearedMotor(string axisId)
	{
		var culture = SizerGlobalization.GetCurrentCulture();
		return new AdapterGearedMotorConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForAdapterGearbox(axisId, null, culture), ConfigInputBuilderFactory.CreateForMotor(axisId, null, culture));
	}

	/// <summary>
	/// The drive-system motor is configured as a geared motor, its inverter from the drive-system input
	/// with the inverter order numbers stored at the motor (no other base type given).
	/// </summary>
	public IDriveSystemConfigurationResultsProvider CreateForDriveSystem(string axisId)
	{
		var culture = SizerGlobalization.GetCurrentCulture();
		return new DriveSystemConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForGearedMotor(axisId, null, culture), ConfigInputBuilderFactory.CreateForDriveSystem(axisId, string.Empty, null, culture));
	}

	public IMotorConfigurationResultsProvider CreateForLinearMotor4CurrentConfig(string axisId, LinearMotorProductDataId linearMotorProductDataId, IOrderNumbers orderNumbersFromConfiguration)
	{
		// The culture is read at call time, so the config input follows the culture active when
		// the provider is created, not when the factory was built.
		return new MotorConfigResultsProvider(Configurator, ConfigInputBuilderFactory.CreateForLinearMotor4CurrentConfig(axisId, linearMotorProductDataId, orderNumbersFromConfiguration, SizerGlobalization.GetCurrentCulture()));
	}
}
