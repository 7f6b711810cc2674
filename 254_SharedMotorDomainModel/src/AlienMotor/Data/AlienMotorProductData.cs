/*
 * Bundles the five parts of an alien motor's product data (order, general, output pulse frequency,
 * max induced voltage and connection) into one holder whose properties are set only by the
 * constructor. Clone builds a new holder from each part's own Clone, and Equals and GetHashCode
 * walk the same five parts, so holders that compare equal also hash alike.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.AlienMotor.Data;

public class AlienMotorProductData : EqualityComparerBase<AlienMotorProductData>, ICloneable<AlienMotorProductData>
{
    public AlienMotorProductData(
        AlienMotorOrderData orderData,
        AlienMotorGeneralData generalData,
        AlienMotorOutputPulseFrequencyData outputPulseFrequencyData,
        AlienMotorMaxInducedVoltageData maxInducedVoltageData,
        AlienMotorConnectionData connectionData)
    {
        OrderData = orderData;
        GeneralData = generalData;
        OutputPulseFrequencyData = outputPulseFrequencyData;
        MaxInducedVoltageData = maxInducedVoltageData;
        ConnectionData = connectionData;
    }

    public AlienMotorOrderData OrderData { get; }
    public AlienMotorGeneralData GeneralData { get; }
    public AlienMotorOutputPulseFrequencyData OutputPulseFrequencyData { get; }
    public AlienMotorMaxInducedVoltageData MaxInducedVoltageData { get; }
    public AlienMotorConnectionData ConnectionData { get; }

    public AlienMotorProductData Clone() => new(OrderData.Clone(), GeneralData.Clone(),
        OutputPulseFrequencyData.Clone(), MaxInducedVoltageData.Clone(), ConnectionData.Clone());

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        // A null obj or an object of another type fails the pattern and returns false before any
        // part is compared.
        if (obj is not AlienMotorProductData other) return false;

        // Parts are compared in declaration order and the first mismatch returns false; a null
        // part in this holder throws NullReferenceException here.
        if (!OrderData.Equals(other.OrderData)) return false;
        if (!GeneralData.Equals(other.GeneralData)) return false;
        if (!OutputPulseFrequencyData.Equals(other.OutputPulseFrequencyData)) return false;
        if (!MaxInducedVoltageData.Equals(other.MaxInducedVoltageData)) return false;
        if (!ConnectionData.Equals(other.ConnectionData)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // HashCode.Add takes null parts without throwing.
        HashCode hashCode = new();
        hashCode.Add(OrderData);
        hashCode.Add(GeneralData);
        hashCode.Add(OutputPulseFrequencyData);
        hashCode.Add(MaxInducedVoltageData);
        hashCode.Add(ConnectionData);
        return hashCode.ToHashCode();
    }
}
