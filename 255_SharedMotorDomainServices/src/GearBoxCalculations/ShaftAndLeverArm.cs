using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using System;
using System.Linq;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

public static class ShaftAndLeverArm
{
    /// <summary>
    /// Gets the shaft dimensions based on current configuration consequences, or if not available, from the given gearbox product data.
    /// </summary>
    /// <remarks>
    /// Priority shaft dimensions selection:
    /// 1. MotorConfigurationConsequences
    /// 2. GearBoxProductData.GeneralData
    /// 3. NotAvailable
    /// Unit of returned shaft dimensions is always millimeters.
    /// </remarks>
    public static ShaftDimensions GetShaftDimensions(
        MotorConfigurationConsequences? motorConfigurationConsequences,
        GearBoxProductData gearBoxProductData)
    {
        // Configuration consequences may be null, but product data is always required because it
        // is the fallback.
        ArgumentNullException.ThrowIfNull(gearBoxProductData);

        // Catalogue values are in metres, so a 0.025 m diameter becomes 25 mm; a null stays null
        // through the multiplication.
        double? shaftDiameter_FromProductData_InMillimeters = gearBoxProductData.GeneralData.ShaftDiameter?.Value * 1000;
        double? shaftLength_FromProductData_InMillimeters = gearBoxProductData.GeneralData.ShaftLength?.Value * 1000;

        // Each dimension falls back on its own, so diameter and length can come from different
        // sources.
        return new()
        {
            Diameter = motorConfigurationConsequences?.ShaftDiameter
                ?? (SZDouble?)shaftDiameter_FromProductData_InMillimeters,
            Length = motorConfigurationConsequences?.ShaftLength
                ?? (SZDouble?)shaftLength_FromProductData_InMillimeters,
        };
    }

    /// <summary>
    /// Gets the lever arm based on the specified radial force or computes it from the shaft dimensions.
    /// </summary>
    /// <remarks>
    /// Unit of returned lever arm is always millimeters.
    /// </remarks>
    public static double? GetLeverArm(
        MotorConfigurationConsequences? motorConfigurationConsequences,
        GearBoxProductData gearBoxProductData,
        RadialForce? radialForce)
    {
        // Null-coalescing here means a radial force without a lever arm also falls back to half
        // the shaft length, and a null length gives a null lever arm. Example: a 60 mm shaft gives
        // 30 mm.
        return radialForce?.LeverArm ??
            GetShaftDimensions(motorConfigurationConsequences, gearBoxProductData).Length?.Value / 2;
    }
}
