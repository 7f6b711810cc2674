/*
 * Holds the outcome of a drive system validation: motor and gearbox dimensioning status, required
 * output frequency, summed motor inertia, the gearbox-fits-motor and service-factor results,
 * configuration engine results for motor and inverter, the electrical, mechanical and braking
 * resistor check results, and gearbox data. All twelve values are set once through the primary
 * constructor and read through get-only properties. Clone rebuilds an instance from cloned
 * statuses and engine results. Equals and GetHashCode both cover all twelve members.
 */
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.DomainModel.GearedMotor;


namespace Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;

using Shared.Common.DomainModel;

using Siemens.Sizer;
using DomainServices.Interfaces.DomainClasses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using MechanicalBrake = Shared.Motor.DomainModel.MechanicalBrake;

/// <summary>
/// Nothing can change after construction, because each property only returns the constructor
/// parameter it was set from.
/// </summary>
public class ValidateDriveSystemResult(MotorDimensioningStatus dimStatusMotor,
        GearBoxDimensioningStatus dimStatusGearBox, double? requiredOutputFrequency, double? sumOfMotorInertia, 
        ValidationResult? gearboxFitsMotor, ValidationResult? okServiceFactor,
        ConfigurationEngineServiceResult configResultMotor, ConfigurationEngineServiceResult configResultInverter,
        ElectricalBrakingChecksResult electricalBrakingChecksResult, MechanicalBrake.MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus, 
        DriveSystemBrakingResistorDimensioningStatus brakingResistorCheckStatus, GearBoxData gearBoxData)
    :
        EqualityComparerBase<ValidateDriveSystemResult>, ICloneable<ValidateDriveSystemResult>
{
    public MotorDimensioningStatus DimensioningStatus { get; } = dimStatusMotor;
    public GearBoxDimensioningStatus GearBoxDimensioningStatus { get; } = dimStatusGearBox;
    public double? RequiredOutputFrequency { get; } = requiredOutputFrequency;
    public double? SumOfMotorInertia { get; } = sumOfMotorInertia;
    public ValidationResult? GearboxFitsMotor { get; } = gearboxFitsMotor;
    public ValidationResult? OkServiceFactor { get; } = okServiceFactor;
    public ConfigurationEngineServiceResult ConfigurationEngineResultMotor { get; } = configResultMotor;
    public ConfigurationEngineServiceResult ConfigurationEngineResultInverter { get; } = configResultInverter;
    public ElectricalBrakingChecksResult ElectricalBrakingCheckResults { get; } = electricalBrakingChecksResult;
    public MechanicalBrake.MechanicalBrakeCheckStatus MechanicalBrakeCheckStatus { get; } = mechanicalBrakeCheckStatus;
    public DriveSystemBrakingResistorDimensioningStatus BrakingResistorCheckStatus { get; } = brakingResistorCheckStatus;
    public GearBoxData GearBoxData { get; } = gearBoxData;

    /// <summary>
    /// Null members stay null. Status and engine result objects are cloned. The nullable doubles
    /// and validation results are passed through as they are, and GearBoxData goes over as the same
    /// instance, so the clone shares it with the original.
    /// </summary>
    public ValidateDriveSystemResult Clone()
    {
        var clonedConfigurationEngineResultMotor = ConfigurationEngineResultMotor == null 
            ? null 
            : ConfigurationEngineResultMotor.Clone();
        
        var clonedConfigurationEngineResultInverter = ConfigurationEngineResultInverter == null 
            ? null 
            : ConfigurationEngineResultInverter.Clone();
            
        return new ValidateDriveSystemResult(
            DimensioningStatus?.Clone(),
            GearBoxDimensioningStatus?.Clone(),
            RequiredOutputFrequency,
            SumOfMotorInertia, 
            GearboxFitsMotor, 
            OkServiceFactor,
            clonedConfigurationEngineResultMotor,
            clonedConfigurationEngineResultInverter,
            ElectricalBrakingCheckResults?.Clone(),
            MechanicalBrakeCheckStatus?.Clone(),
            BrakingResistorCheckStatus?.Clone(),
            GearBoxData);
    }

    /// <summary>
    /// Compares members in a fixed order and returns false at the first mismatch. Most members go
    /// through their type's default comparer, which treats two nulls as equal and a null against a
    /// value as different.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not ValidateDriveSystemResult parameter)
        {
            return false;
        }
        
        if (!EqualityComparer<MotorDimensioningStatus>.Default.Equals(DimensioningStatus, parameter.DimensioningStatus))
            return false;
        
        if (!EqualityComparer<ConfigurationEngineServiceResult>.Default.Equals(ConfigurationEngineResultMotor, parameter.ConfigurationEngineResultMotor))
            return false;
        
        if (!EqualityComparer<ConfigurationEngineServiceResult>.Default.Equals(ConfigurationEngineResultInverter, parameter.ConfigurationEngineResultInverter))
            return false;
        
        if (!EqualityComparer<GearBoxDimensioningStatus>.Default.Equals(GearBoxDimensioningStatus, parameter.GearBoxDimensioningStatus))
            return false;
        
        // The two nullable doubles are compared with the Sizer significance comparison rather than
        // with exact equality.
        if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(RequiredOutputFrequency, parameter.RequiredOutputFrequency))
            return false; 
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(SumOfMotorInertia, parameter.SumOfMotorInertia))
            return false;
        
        // The two validation results are compared with the type's != operator instead of a
        // comparer.
        if (GearboxFitsMotor != parameter.GearboxFitsMotor)
            return false;
        
        if (OkServiceFactor != parameter.OkServiceFactor)
            return false;

        if (!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(ElectricalBrakingCheckResults, parameter.ElectricalBrakingCheckResults))
            return false;
        
        // The static object.Equals returns true when both are null and false when only one is.
        // Otherwise it calls the status's own Equals.
        if (!Equals(MechanicalBrakeCheckStatus, parameter.MechanicalBrakeCheckStatus))
            return false;
        
        if (!EqualityComparer<DriveSystemBrakingResistorDimensioningStatus>.Default.Equals(BrakingResistorCheckStatus, parameter.BrakingResistorCheckStatus))
            return false;
        
        // GearBoxData is compared through its default comparer, even though Clone shares the same
        // instance with the copy.
        if (!EqualityComparer<GearBoxData>.Default.Equals(GearBoxData, parameter.GearBoxData))
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Combines the same twelve members that Equals compares, in the same order. A null member
    /// hashes as 0.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hash = new();
        hash.Add(this.DimensioningStatus);
        hash.Add(this.ConfigurationEngineResultMotor);
        hash.Add(this.ConfigurationEngineResultInverter);
        hash.Add(this.GearBoxDimensioningStatus);
        hash.Add(this.RequiredOutputFrequency);
        hash.Add(this.SumOfMotorInertia);
        hash.Add(this.GearboxFitsMotor);
        hash.Add(this.OkServiceFactor);
        hash.Add(this.ElectricalBrakingCheckResults);
        hash.Add(this.MechanicalBrakeCheckStatus);
        hash.Add(this.BrakingResistorCheckStatus);
        hash.Add(this.GearBoxData);
        return hash.ToHashCode();
    }
}
