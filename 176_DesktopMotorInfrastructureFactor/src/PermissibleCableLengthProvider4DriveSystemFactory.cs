/*
 * Creates permissible-cable-length providers for drive-system axes. For the given axis it reads
 * the standard voltage of the supply system. It then asks the injected builder factory for a
 * geared-motor and a drive-system configuration input builder in the requested culture. These are
 * combined with the configurator and a converter-side provider into a new
 * PermissibleCableLengthProvider4DriveSystem. Nothing is cached, so every call builds new objects.
 */
using System.Globalization;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.Infrastructure.Factories;

public class PermissibleCableLengthProvider4DriveSystemFactory : IPermissibleCableLengthProvider4DriveSystemFactory
{
    public IReadOnlyProject Project { get; }
    IConfigInputBuilderFactory MotorConfigInputBuilderFactory { get; }
    IConfigurator Configurator { get; }
    IFCPermissibleCableLengthProvider4DriveSystemFactory ConverterPermissibleCableLengthProvider4DriveSystemFactory { get; }

    /// <summary>
    /// Dependencies are stored as given, without null checks.
    /// </summary>
    public PermissibleCableLengthProvider4DriveSystemFactory(IReadOnlyProject project,
                                                      IConfigInputBuilderFactory motorConfigInputBuilderFactory,
                                                      IFCPermissibleCableLengthProvider4DriveSystemFactory converterPermissibleCableLengthProvider4DriveSystemFactory,
                                                      IConfigurator configurator)
    {
        Project = project;
        MotorConfigInputBuilderFactory = motorConfigInputBuilderFactory;
        Configurator = configurator;
        ConverterPermissibleCableLengthProvider4DriveSystemFactory = converterPermissibleCableLengthProvider4DriveSystemFactory;
    }


    /// <summary>
    /// The axis is checked before the culture, so an unknown axisId together with a null culture
    /// throws an exception that names axis. Both failures throw ArgumentNullException, even though
    /// an unknown id is not itself a null argument.
    /// </summary>
    public IPermissibleCableLengthProvider GetPermissibleCableLengthProvider(string axisId, CultureInfo culture)
    {
        var axis = Project.GetAxis(axisId);
        if (axis == null)
        {
            throw new ArgumentNullException(nameof(axis));
        }

        if (culture == null)
        {
            throw new ArgumentNullException(nameof(culture));
        }

        // .Value is read from the standard supply voltage, and the result is cast to int when it
        // is handed to the provider constructor.
        var systemVoltage = axis.GetPortfolioSettings().GetStandardVoltageOfSupplySystem().Value;
        // Both builders are made for the same axis and culture. The geared-motor builder is passed
        // first and the drive-system builder second, in the order the provider constructor takes
        // them.
        var gearboxConfigInputBuilder = MotorConfigInputBuilderFactory.CreateForGearedMotor(axis.Id, null, culture);
        var driveSystemConfigInputBuilder = MotorConfigInputBuilderFactory.CreateForDriveSystem(axis.Id, string.Empty, null, culture);
        // The converter-side provider is requested from its factory on every call; it is not kept
        // in a field.
        var converterPermissibleCableLengthProvider = new PermissibleCableLengthProvider4DriveSystem
                                                               (ConverterPermissibleCableLengthProvider4DriveSystemFactory.GetFCPermissibleCableLengthProvider4DriveSystem(), Configurator, gearboxConfigInputBuilder, driveSystemConfigInputBuilder, (int)systemVoltage);


        return converterPermissibleCableLengthProvider;
    }
}
