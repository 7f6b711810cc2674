using System;
using Shared.Converter.DomainModel.Common.ProductData;

namespace Shared.Converter.DomainServices.Common;

/// <summary>
/// Provides useful methods for calculations on DerratingFactors
/// </summary>
public static class DeratingFactorsExtensions
{
    /// <summary>
    /// Creates a new DeratingFactors object with an extended DeratingReason
    /// </summary>
    /// <remarks>
    /// This is a convenience function for extending a DeratingReason within
    /// a LINQ query to avoid repetitive null value checks.
    /// </remarks>
    public static DeratingFactors ExtendDeratingReason(this DeratingFactors deratingFactors, DeratingReason reason)
    {
        // All factors are copied unchanged and only the reason flags are merged with a bitwise OR,
        // so existing reasons are kept and adding a reason twice has no further effect.
        return new DeratingFactors(deratingFactors.Factor4Continuous, deratingFactors.Factor4Max, deratingFactors.PowerDeratingFactor, deratingFactors.Factor4CurrentFromAmbientConditions, deratingFactors.Factor4IGBT, deratingFactors.Factor4LineVoltage, deratingFactors.Factor4MaxDriveLineUp, deratingFactors.Factor4BrakingChopper, deratingFactors.IsFactorRestricted, deratingFactors.Reason | reason);
    }
}
