/*
 * Holds main/sub drive settings: a count of sub drive systems, two load shares and a tension
 * torque, kept immutable through init-only properties. Two presets, a Clone copying all four
 * values, and equality that compares every member through the imported Double.IsEqual helper.
 */
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Load.DomainModel;

public sealed class MainSubSettings : IEquatable<MainSubSettings>, global::Shared.Common.DomainModel.ICloneable<MainSubSettings>
{
    public required int    NumberOfSubDriveSystems                   { get; init; }
    public required double LoadDistributionOfDrivetrainSpecificValues { get; init; }
    public required double LoadDistributionOfMovingLoad               { get; init; }
    public required double TensionTorque                              { get; init; }

    /// <summary>
    /// Preset with no sub drive systems, full shares and zero tension torque; DefaultForDcLink
    /// below differs only by one sub drive system and a 0.5 moving-load share.
    /// </summary>
    public static readonly MainSubSettings Disabled = new()
    {
        NumberOfSubDriveSystems                   = 0,
        LoadDistributionOfDrivetrainSpecificValues = 1.0,
        LoadDistributionOfMovingLoad               = 1.0,
        TensionTorque                              = 0
    };

    public static readonly MainSubSettings DefaultForDcLink = new()
    {
        NumberOfSubDriveSystems                    = 1,
        LoadDistributionOfDrivetrainSpecificValues = 1.0,
        LoadDistributionOfMovingLoad               = 0.5,
        TensionTorque                              = 0
    };
    
    public MainSubSettings Clone()
    {
        return new MainSubSettings
        {
            NumberOfSubDriveSystems                    = NumberOfSubDriveSystems,
            LoadDistributionOfDrivetrainSpecificValues = LoadDistributionOfDrivetrainSpecificValues,
            LoadDistributionOfMovingLoad               = LoadDistributionOfMovingLoad,
            TensionTorque                              = TensionTorque
        };
    }
    
    public override bool Equals(object obj)
    {
        // A non-MainSubSettings argument becomes null through the as cast and so compares unequal.
        return Equals(obj as MainSubSettings);
    }
    
    public bool Equals(MainSubSettings other)
    {
        // The int count is widened to double so it goes through the same Double.IsEqual call as
        // the other members; a null other short-circuits to false before any member is read.
        return other != null &&
               Double.IsEqual(NumberOfSubDriveSystems,                   other.NumberOfSubDriveSystems) &&
               Double.IsEqual(LoadDistributionOfDrivetrainSpecificValues, other.LoadDistributionOfDrivetrainSpecificValues) &&
               Double.IsEqual(LoadDistributionOfMovingLoad,               other.LoadDistributionOfMovingLoad)               &&
               Double.IsEqual(TensionTorque,                              other.TensionTorque);
    }
    
    public override int GetHashCode()
    {
        // The doubles compare with a tolerance, so only the whole number of sub drive systems is
        // hashed.
        return HashCode.Combine(NumberOfSubDriveSystems);
    }
}
