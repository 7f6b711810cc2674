/*
 * Gathers a circuit breaker's ratings for a feeder by asking an ICpdDataProvider with the
 * breaker's order number. Two constructors serve IEC nets and one serves UL nets. The feeder-aware
 * IEC constructor first runs the plain IEC one and may then replace NominalCurrent. For order
 * numbers containing "3VA", Init3Va derives a trip current from the feeder's load and the trip
 * unit's pickup setting, and takes the rated current from a 3VA-specific lookup. Every value is
 * set only during construction.
 */
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class CircuitBreakerProperties : ICircuitBreakerProperties
{
    public CircuitBreakerProperties(
        ICpdFeederDeviceProperties circuitBreakerProperties,
        IIecElectricalNetProperties electricalNetProperties,
        ICpdDataProvider cpdDataProvider,
        ICpdFeederDeviceProperties shortCircuitLimiterDevice)
    {
        FeederDeviceProperties = circuitBreakerProperties;

        // Unless both a data provider and breaker properties are given, no ratings are looked up,
        // and NominalCurrent and ShortCircuitCurrent stay unset.
        if (cpdDataProvider is not null && circuitBreakerProperties is not null)
        {
            NominalCurrent = cpdDataProvider.GetNominalCurrentInOfCircuitBreaker(circuitBreakerProperties.OrderNumber);

            if (electricalNetProperties is not null)
            {
                // The breaking capacity is looked up at the minimum of the net's nominal voltage
                // range. Without net properties it stays unset.
                ShortCircuitCurrent =
                    cpdDataProvider.GetShortCircuitBreakingCapacityIqOfCircuitBreaker(circuitBreakerProperties.OrderNumber,
                        electricalNetProperties.NominalVoltage.Minimum);
            }
        }

        if (shortCircuitLimiterDevice is not null)
        {
            ShortCircuitLimiterDevice = shortCircuitLimiterDevice;
        }
    }

    public CircuitBreakerProperties(
        IFeederIec feeder,
        ICpdFeederDeviceProperties circuitBreakerProperties,
        IIecElectricalNetProperties electricalNetProperties,
        ICpdDataProvider cpdDataProvider,
        ICpdFeederDeviceProperties shortCircuitLimiterDevice,
        IAdditionalFeederInfo tripUnit)
        : this(circuitBreakerProperties, electricalNetProperties, cpdDataProvider, shortCircuitLimiterDevice)
    {
        // Only a FeederIecModel supplies a protection device type; any other feeder, or null,
        // gives null.
        ShortCircuitProtectionType = (feeder as FeederIecModel)?.ProtectionDeviceType;
        if (circuitBreakerProperties is not null &&
            circuitBreakerProperties.OrderNumber is not null &&
            cpdDataProvider is not null)
        {
            // The check is case-sensitive, so an order number with "3va" takes the else branch.
            if (circuitBreakerProperties.OrderNumber.Contains("3VA", StringComparison.InvariantCulture))
            {
                Init3Va(feeder, circuitBreakerProperties, cpdDataProvider, tripUnit);
            }
            else
            {
                NominalCurrent = cpdDataProvider.GetNominalCurrentInOfCircuitBreaker(circuitBreakerProperties.OrderNumber);
            }
        }
    }

    /// <summary>
    /// In the UL variant no short-circuit breaking capacity is looked up, so ShortCircuitCurrent
    /// stays unset and ShortCircuitProtectionType stays null.
    /// </summary>
    public CircuitBreakerProperties(
        ICpdFeederDeviceProperties circuitBreakerProperties,
        IUlElectricalNetProperties electricalNetProperties,
        ICpdDataProvider cpdDataProvider,
        ICpdFeederDeviceProperties shortCircuitLimiterDevice)
    {
        FeederDeviceProperties = circuitBreakerProperties;

        if (cpdDataProvider is not null && circuitBreakerProperties is not null)
        {
            NominalCurrent =
                cpdDataProvider.GetNominalCurrentInOfCircuitBreaker(circuitBreakerProperties.OrderNumber);
        }

        if (shortCircuitLimiterDevice is not null)
        {
            ShortCircuitLimiterDevice = shortCircuitLimiterDevice;
        }
    }

    public ICpdFeederDeviceProperties FeederDeviceProperties { get; }

    public ValueWithUnit NominalCurrent { get; private set; }

    public ValueWithUnit ShortCircuitCurrent { get; }

    public ICpdFeederDeviceProperties ShortCircuitLimiterDevice { get; }

    public ValueWithUnit TripUnit { get; private set; }

    public ShortCircuitProtectionDeviceType? ShortCircuitProtectionType { get; }

    /// <summary>
    /// Initializes 3VA specific devices.
    /// </summary>
    private void Init3Va(IFeederIec feeder, ICpdFeederDeviceProperties circuitBreakerProperties, ICpdDataProvider cpdDataProvider, IAdditionalFeederInfo tripUnit)
    {
        // Without a pickup value or a feeder, neither TripUnit nor the 3VA rated current is set,
        // and NominalCurrent keeps the value from the chained constructor.
        if (tripUnit?.PickupOf3Va == null || feeder is null) return;
        string orderNumber = circuitBreakerProperties.OrderNumber;

        // The pickup string is parsed with the invariant culture, so "0.8" gives 0.8 while "0,8"
        // fails. On failure TripUnit stays unset, but the rated current below is still fetched.
        if (double.TryParse(tripUnit.PickupOf3Va, System.Globalization.CultureInfo.InvariantCulture, out double rendering))
        {
            var motorEfficiencyClass = feeder.AssociatedLoad.MotorEfficiencyClass;
            // The lookup receives the motor power as an int and the load current as a double.
            var motorPowerKw = feeder.AssociatedLoad.Power.AsInt();
            double loadCurrent = feeder.AssociatedLoad.Current.AsDouble();
            double currentTripping = cpdDataProvider.GetTripCurrentFor3VA(orderNumber, loadCurrent, rendering, motorPowerKw, motorEfficiencyClass, 40);

            TripUnit = ValueWithUnit.Create(currentTripping, Unit.Ampere);
        }

        // This overrides the NominalCurrent that the chained constructor set.
        double dNominalCurrent = cpdDataProvider.GetRatedCurrent3VA(orderNumber, 40, true);
        NominalCurrent = ValueWithUnit.Create(dNominalCurrent, Unit.Ampere);
    }
}
