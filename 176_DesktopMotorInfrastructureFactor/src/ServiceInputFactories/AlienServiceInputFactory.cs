/*
 * Turns a read-only alien motor, or an axis for the safety case, into plain data objects that the
 * application services take as parameters: product data, active features, application
 * requirements, connection data and safety portfolio settings. The class is static and keeps no
 * state, so the methods can be called in any order and each reads the adapter afresh. A null motor
 * or axis yields empty or default-valued objects instead of an exception. Attribute reads go
 * through GetAttributeValue followed by ?.DomainValue, so an attribute the motor does not have
 * leaves its field null rather than failing.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

/// <summary>
/// Factory to get all data for the parametrization of the application services, which concerns Alien motors 
/// </summary>
public static class AlienServiceInputFactory
{
    /// <summary>
    /// Gets the product data of a <see cref="IReadOnlyAlienMotor"/> 
    /// </summary>
    public static AlienMotorProductData GetProductData(IReadOnlyAlienMotor motor)
    {
        // With no motor, every part of the product data is a freshly constructed empty object, so
        // callers always receive a complete AlienMotorProductData whose sections are present but
        // unfilled.
        if (motor == null)
        {
            return new AlienMotorProductData(new AlienMotorOrderData(), new AlienMotorGeneralData(),
                new AlienMotorOutputPulseFrequencyData(), new AlienMotorMaxInducedVoltageData(), new AlienMotorConnectionData());
        }

        var orderData = new AlienMotorOrderData
        {
            OrderNumber = motor.GetOrderNumber(),
            ShortName = motor.GetShortName(),
            IsSiemens = motor.GetIsSiemens(),
            Manufacturer = motor.GetManufacturer(),
        };

        // Rotary values (torque, speed) and linear values (force, velocity) are both read whatever
        // the technology, so the fields for the other kind stay null.
        var generalData = new AlienMotorGeneralData
        {
            RatedPower = motor.GetAttributeValue(AlienMotorAttributeId.RatedPower)?.DomainValue,
            RatedCurrent = motor.GetAttributeValue(AlienMotorAttributeId.RatedCurrent)?.DomainValue,
            MaxCurrent = motor.GetAttributeValue(AlienMotorAttributeId.MaxCurrent)?.DomainValue,
            StallCurrent = motor.GetAttributeValue(AlienMotorAttributeId.StallCurrent)?.DomainValue,
            StrandResistance = motor.GetAttributeValue(AlienMotorAttributeId.StrandResistanceCold)?.DomainValue,
            RatedTorque = motor.GetAttributeValue(AlienMotorAttributeId.RatedTorque)?.DomainValue,
            MaxTorque = motor.GetAttributeValue(AlienMotorAttributeId.MaxTorque)?.DomainValue,
            StaticTorque = motor.GetAttributeValue(AlienMotorAttributeId.StaticTorque)?.DomainValue,
            RatedSpeed = motor.GetAttributeValue(AlienMotorAttributeId.RatedSpeed)?.DomainValue,
            MaxSpeed = motor.GetAttributeValue(AlienMotorAttributeId.MaxSpeed)?.DomainValue,
            Efficiency = motor.GetAttributeValue(AlienMotorAttributeId.Efficiency)?.DomainValue,
            RatedForce = motor.GetAttributeValue(AlienMotorAttributeId.RatedForce)?.DomainValue,
            MaxForce = motor.GetAttributeValue(AlienMotorAttributeId.MaxForce)?.DomainValue,
            ThermalStaticForce = motor.GetAttributeValue(AlienMotorAttributeId.StaticForce)?.DomainValue,
            VelocityAtFrated = motor.GetAttributeValue(AlienMotorAttributeId.VelocityAtRatedForce)?.DomainValue,
            VelocityAtFmax = motor.GetAttributeValue(AlienMotorAttributeId.VelocityAtMaxForce)?.DomainValue,
            MaxVelocity = motor.GetAttributeValue(AlienMotorAttributeId.MaxVelocity)?.DomainValue,
        };

        // Pole count comes from its own accessor rather than from the attribute lookup, but it is
        // made nullable in the same way as the other fields.
        var outputPulseFrequencyData = new AlienMotorOutputPulseFrequencyData
        {
            PoleCount = motor.GetPoleCount()?.DomainValue,
            PolePitch = motor.GetAttributeValue(AlienMotorAttributeId.PolePitch)?.DomainValue,
            RatedFrequency = motor.GetAttributeValue(AlienMotorAttributeId.RatedFrequency)?.DomainValue,
            MinimumPulseFrequency = motor.GetAttributeValue(AlienMotorAttributeId.MinPulseFrequency)?.DomainValue,
        };

        // Both rotary and linear voltage constants are taken at cold motor, and only those
        // attributes the motor carries are filled.
        var maxInducedVoltageData = new AlienMotorMaxInducedVoltageData
        {
            VoltageConstantRotary = motor.GetAttributeValue(AlienMotorAttributeId.VoltageConstantAtColdMotorRotary)?.DomainValue,
            VoltageConstantLinear = motor.GetAttributeValue(AlienMotorAttributeId.VoltageConstantAtColdMotorLinear)?.DomainValue,
        };

        // Reuses the public connection-data method so both callers build it the same way; motor is
        // non-null here, so its empty fallback is not reached.
        var connectionData = GetAlienMotorConnectionData(motor);

        return new AlienMotorProductData(orderData, generalData, outputPulseFrequencyData, maxInducedVoltageData, connectionData);
    }

    /// <summary>
    /// Gets active feature info based on selected <see cref="IReadOnlyAlienMotor"/>
    /// </summary>
    public static ActiveFeatureInfo GetActiveFeatureInfo(IReadOnlyAlienMotor motor)
    {
        // A null motor falls back to the enum's default value instead of a nullable technology.
        var technology = motor?.GetTechnology() ?? default(Technology);
        // Comparing with true turns a null result, when there is no motor, into false, and each of
        // the four feature flags follows this pattern.
        bool hasOutputPulseFrequency = motor?.GetOutputPulseFrequencyIsSelected() == true;
        bool isMaxInducedVoltSelected = motor?.GetSpeedLimitMaxInducedVoltageIsSelected() == true;
        bool powerConnIsSelected = motor?.GetPowerConnIsSelected() == true;
        bool signalConnIsSelected = motor?.GetSignalConnIsSelected() == true;

        return new ActiveFeatureInfo(technology, hasOutputPulseFrequency, isMaxInducedVoltSelected, powerConnIsSelected, signalConnIsSelected);
    }

    /// <summary>
    /// Reads the requirements the application asks of the motor: the maximum work speed (velocity
    /// for linear motors) and the base-load and overload work-load factors; each stays null when
    /// the motor or attribute is absent.
    /// </summary>
    public static AlienMotorApplicationRequirements GetApplicationRequirements(IReadOnlyAlienMotor motor)
    {
        var technology = motor?.GetTechnology();
        // For a linear synchronous motor the required maximum velocity is read; otherwise the
        // required maximum speed is read. A null motor gives a null technology, which takes the
        // second branch, where the null-conditional call yields null, so the unguarded call in the
        // first branch only runs with a non-null motor.
        var maxWorkSpeed = technology == Technology.LinearSynchronous
            ? motor.GetAttributeValue(AlienMotorAttributeId.ReqMaxVelocity)?.DomainValue
            : motor?.GetAttributeValue(AlienMotorAttributeId.ReqMaxSpeed)?.DomainValue;
        // The base-load and overload work-load factors are read whatever the technology.
        var baseLoadFactor = motor?.GetAttributeValue(AlienMotorAttributeId.ReqBaseLoadWorkLoadFactor)?.DomainValue;
        var overloadFactor = motor?.GetAttributeValue(AlienMotorAttributeId.ReqOverloadWorkLoadFactor)?.DomainValue;
        return new AlienMotorApplicationRequirements(maxWorkSpeed, baseLoadFactor, overloadFactor);
    }

    /// <summary>
    /// Gets the data required for the connection of an <see cref="IReadOnlyAlienMotor"/>
    /// </summary>
    public static AlienMotorConnectionData GetAlienMotorConnectionData(IReadOnlyAlienMotor motor)
    {
        // A null motor yields a connection-data object with only its default property values set.
        if (motor == null)
        {
            return new AlienMotorConnectionData();
        }

        // Power cable, signal and encoder-safety properties come straight from the motor adapter,
        // with no combination or conversion applied.
        return new AlienMotorConnectionData
        {
            PowerCableVariant = motor.GetPowerCableVariant(),
            PowerCableConnector = motor.GetPowerCableConnector(),
            PowerCableCrossSection = motor.GetPowerCableCrossSection(),

            SignalType = motor.GetSignalType(),
            SignalConnector = motor.GetSignalConnector(),

            UsableAsSingleSafetyEncoder = motor.GetUsableAsSingleSafetyEncoder(),
            UsableForDualEncoderSafety = motor.GetUsableForDualEncoderSafety()
        };
    }

    public static SelectedSafetyPortfolioSettings GetPortfolioSafetySettings(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        if (axis == null)
        {
            // Without an axis, safety functions, actual-value sensing and integrity level each
            // take their type's default value.
            return new SelectedSafetyPortfolioSettings(default(SafetyFunctions), default(SafetyActualValueSensing), default(SILLevel));
        }

        // All three values come from the axis portfolio settings, in the order the settings
        // constructor expects: safety functions, actual-value sensing, then integrity level.
        return new SelectedSafetyPortfolioSettings(
            axis.GetPortfolioSettings().GetSafetyFunctions(),
            axis.GetPortfolioSettings().GetSafetyActualValueSensing(),
            axis.GetPortfolioSettings().GetSafetyIntegrityLevel());
    }
}
