/*
 * Validates the power cable selection of one drive against the selected motor, the selected
 * converter and the cable database. The constructor looks up the basic cable by its order number
 * once, and the availability and star/delta checks reuse that cable. ValidateConnectionValidity,
 * ValidateCableSuitability and ValidateProductAvailability are independent of each other. Each one
 * works through its rules in order and returns at the first rule that fails. All database access
 * goes through the injected cable adapter.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Cable.DomainServices;

public class PowerCableProductValidation
{
    private IDBAdapterForCables DbAdapterForCables { get; }
    private ISelectedMotorInfo SelectedMotorInfo { get; }
    private ISelectedConverterInfo SelectedConverterInfo { get; }
    private ConnectionLengthInfos ConnectionInfos { get; }
    private S120MoMoPowerConnectorType PowerConnectorType { get; }
    public BasePowerCable? BasePowerCable { get; }

    public PowerCableProductValidation(
        IDBAdapterForCables dbAdapterForCables,
        ISelectedMotorInfo selectedMotorInfo,
        ISelectedConverterInfo selectedConverterInfo,
        ConnectionLengthInfos connectionInfos,
        S120MoMoPowerConnectorType powerConnectorType)
    {
        DbAdapterForCables = dbAdapterForCables;
        SelectedMotorInfo = selectedMotorInfo;
        SelectedConverterInfo = selectedConverterInfo;
        ConnectionInfos = connectionInfos;
        PowerConnectorType = powerConnectorType;

        // BasePowerCable is null when the lookup finds no cable. ValidateProductAvailability
        // reports that as Error, and the star/delta check then treats the connector as Unknown.
        BasePowerCable = DbAdapterForCables.GetBasePowerCableFromOrderNumber(ConnectionInfos.BasicCable.CableOrderNumber);
    }

    public ValidationResult ValidateConnectionValidity()
    {
        // Basic cable is set, but no converter is selected
        if (ConnectionInfos.BasicCable.IsConnectionSelected && !SelectedConverterInfo.IsProductSelected())
        {
            return ValidationResult.Error;
        }

        // Segmented cable with group drive is not supported
        if (ConnectionInfos.SegmentationType != CableSegmentationType.NoCable && SelectedMotorInfo.IsGroupDrive())
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Checks, if selected power cable fits to selected motor and cable extensions fit to selected cable.
    /// Also checks products is compatible if there is more than one converter per control unit.(see converter power conn in db)
    /// </summary>
    public ValidationResult ValidateCableSuitability()
    {
        // The motor identifier is split into its order number and short options. Together with the
        // basic and adapter cable order numbers, these select the motor-side connection record.
        var motorOrder = new OrderNumberOperations(SelectedMotorInfo.GetMotorIdentifier4PowerConn());

        var connectionMotor = DbAdapterForCables.GetPowerConnection4MotorFromCableOrderNumber(
                                  motorOrder.GetOrderNumber(),
                                  motorOrder.GetShortOptionsAsString(),
                                  ConnectionInfos.BasicCable.CableOrderNumber,
                                  ConnectionInfos.AdapterCable.CableOrderNumber);

        // A missing record is an error only when a basic cable was chosen; without a basic cable
        // the checks go on to the connector type.
        if (connectionMotor is null)
        {
            if (!string.IsNullOrEmpty(ConnectionInfos.BasicCable.CableOrderNumber))
            {
                // Cable is not allowed for motor combination
                return ValidationResult.Error;
            }
        }
        else
        {
            if (!connectionMotor.IsExtensionAllowed && ConnectionInfos.FirstExtension.IsConnectionSelected)
            {
                // Extensions are not allowed for cable and motor combination
                return ValidationResult.Error;
            }

            if (connectionMotor.IsCableTailOnly && ConnectionInfos.BasicCable.IsConnectionSelected)
            {
                // Basic cable must not be set, because more cables are required to fit to motor
                return ValidationResult.Error;
            }
        }

        // Check motor power connector type
        if (SelectedConverterInfo.IsPowerConnectorNeeded())
        {
            if (PowerConnectorType == S120MoMoPowerConnectorType.NoPowerConnector)
            {
                return ValidationResult.Error;
            }
        }
        else if (PowerConnectorType != S120MoMoPowerConnectorType.Default)
        {
            return ValidationResult.Error;
        }

        if (string.IsNullOrEmpty(ConnectionInfos.BasicCable.CableOrderNumber))
        {
            // No further checks, needed if basic cable is not selected
            return ValidationResult.Ok;
        }

        // The list holds at most one entry because the loop stops at the first converter product
        // that has a connection to the basic cable. It serves only to tell whether any product
        // matched.
        var converterOrderShortOptionsPairs = new List<PowerConnectionConverter>();
        foreach (var converterProduct in SelectedConverterInfo.GetSelectedProducts())
        {
            var converterOrder = new OrderNumberOperations(converterProduct);
            var connectionConverter = DbAdapterForCables.GetPowerConnection4ConverterFromCableOrderNumber(
                                          converterOrder.GetOrderNumber(),
                                          converterOrder.GetShortOptionsAsString(),
                                          ConnectionInfos.BasicCable.CableOrderNumber);

            if (connectionConverter is not null)
            {
                // Converter is allowed for combination, no further checks needed
                converterOrderShortOptionsPairs.Add(connectionConverter);
                break;
            }
        }

        if (!converterOrderShortOptionsPairs.Any())
        {
            // Cable is not allowed for converter combination
            return ValidationResult.Error;
        }

        // Check star/delta connection type
        if (!DoStarDeltaConnectionsFit(SelectedMotorInfo.GetMotorConnection(), BasePowerCable?.ConnectorMotorSideStarDelta ?? CableConnectorMotorSideStarDelta.Unknown))
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Checks, if selected cable combinations are in DB
    /// </summary>
    public ValidationResult ValidateProductAvailability()
    {
        // Do not check availability, if no basic cable was selected
        if (string.IsNullOrEmpty(ConnectionInfos.BasicCable.CableOrderNumber))
        {
            // Returns Unknown, not Ok, when no basic cable is chosen, and no database lookup is
            // done.
            return ValidationResult.Unknown;
        }

        if (BasePowerCable is null)
        {
            return ValidationResult.Error;
        }

        // The adapter cable must exist in the database only when the segmentation type includes
        // one.
        if (CableSegmentationTypeEnumExtension.HasAdapterCable(ConnectionInfos.SegmentationType)
              && DbAdapterForCables.GetAdapterCableFromOrderNumber(ConnectionInfos.AdapterCable.CableOrderNumber) is null)
        {
            return ValidationResult.Error;
        }

        foreach (var orderNumber in CollectExtensionOrderNumbers())
        {
            if (DbAdapterForCables.GetPowerCableExtensionFromOrderNumber(orderNumber) is null)
            {
                return ValidationResult.Error;
            }
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Collects up to three extension order numbers, one for each extension slot the segmentation
    /// type provides, and skips empty ones. The set removes duplicates, so two slots holding the
    /// same order number give a set of one and are looked up once.
    /// </summary>
    private HashSet<string> CollectExtensionOrderNumbers()
    {
        var result = new HashSet<string>();
        if (ConnectionInfos.SegmentationType.ExtensionCount() >= 1 && !string.IsNullOrEmpty(ConnectionInfos.FirstExtension.CableOrderNumber))
        {
            result.Add(ConnectionInfos.FirstExtension.CableOrderNumber);
        }

        if (ConnectionInfos.SegmentationType.ExtensionCount() >= 2 && !string.IsNullOrEmpty(ConnectionInfos.SecondExtension.CableOrderNumber))
        {
            result.Add(ConnectionInfos.SecondExtension.CableOrderNumber);
        }

        if (ConnectionInfos.SegmentationType.ExtensionCount() >= 3 && !string.IsNullOrEmpty(ConnectionInfos.ThirdExtension.CableOrderNumber))
        {
            result.Add(ConnectionInfos.ThirdExtension.CableOrderNumber);
        }

        return result;
    }

    /// <summary>
    /// Unknown on the cable side fits any motor connection. Star fits only a star motor and Delta
    /// only a delta motor. Every other cable-side value falls through to false.
    /// </summary>
    public static bool DoStarDeltaConnectionsFit(Connection motorConnection, CableConnectorMotorSideStarDelta connectorConnection)
    {
        switch (connectorConnection)
        {
            case CableConnectorMotorSideStarDelta.Unknown:
                return true;
            case CableConnectorMotorSideStarDelta.Star:
                if (motorConnection == Connection.Star)
                {
                    return true;
                }

                break;
            case CableConnectorMotorSideStarDelta.Delta:
                if (motorConnection == Connection.Delta)
                {
                    return true;
                }

                break;
        }

        return false;
    }
}
