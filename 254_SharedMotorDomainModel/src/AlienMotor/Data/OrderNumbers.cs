/*
 * Two value types tie a connector order number to the enum choices it belongs to. One covers power
 * connectors: cable variant, connector, cores description and motor technology. The other covers
 * signal connectors: encoder signal type, connector and motor technology. Each compares all of its
 * properties in Equals and hashes the same properties, so equal instances share a hash and can
 * serve as dictionary keys or set members.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainModel.AlienMotor.Data;

/// <summary>
/// Represents an order number for power connectors.
/// </summary>
public class OrderNumbers4PowerConn : EqualityComparerBase<OrderNumbers4PowerConn>
{
    /// <summary>
    /// With init, an object initializer can replace a value the constructor set, but after
    /// construction no property can change, which keeps the hash stable while an instance sits in a
    /// set.
    /// </summary>
    public string OrderNumber { get; init; }

    public PowerCableVariant ConnectionVariant { get; init; }

    public PowerCableConnector ConnectorType { get; init; }

    public string CoresDescription { get; init; }

    public Technology MotorType { get; init; }

    public OrderNumbers4PowerConn(
        string orderNumber,
        PowerCableVariant connectionVariant,
        PowerCableConnector connectorType,
        string coresDescription,
        Technology motorType)
    {
        OrderNumber = orderNumber;
        ConnectionVariant = connectionVariant;
        ConnectorType = connectorType;
        CoresDescription = coresDescription;
        MotorType = motorType;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not OrderNumbers4PowerConn other) return false;

        // The static Equals treats two null strings as equal and compares strings ordinally and
        // case-sensitively, so "a" and "A" differ.
        return Equals(OrderNumber, other.OrderNumber)
            && ConnectionVariant == other.ConnectionVariant
            && ConnectorType == other.ConnectorType
            && Equals(CoresDescription, other.CoresDescription)
            && MotorType == other.MotorType;
    }

    public override int GetHashCode()
    {
        // Hashes exactly the five values Equals checks; HashCode.Combine accepts null strings.
        return HashCode.Combine(
            OrderNumber,
            ConnectionVariant,
            ConnectorType,
            CoresDescription,
            MotorType);
    }
}

/// <summary>
/// Represents an order number for signal connectors.
/// </summary>
public class OrderNumbers4SignalConn : EqualityComparerBase<OrderNumbers4SignalConn>
{
    public string OrderNumber { get; init; }

    public SignalType EncoderType { get; init; }

    public SignalConnector ConnectorType { get; init; }

    public Technology MotorType { get; init; }

    public OrderNumbers4SignalConn(
        string orderNumber,
        SignalType encoderType,
        SignalConnector connectorType,
        Technology motorType)
    {
        OrderNumber = orderNumber;
        EncoderType = encoderType;
        ConnectorType = connectorType;
        MotorType = motorType;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not OrderNumbers4SignalConn other) return false;

        // Follows the same rules as the power class, over four values, since there is no cores
        // description.
        return Equals(OrderNumber, other.OrderNumber)
            && EncoderType == other.EncoderType
            && ConnectorType == other.ConnectorType
            && MotorType == other.MotorType;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(
            OrderNumber,
            EncoderType,
            ConnectorType,
            MotorType);
    }
}
