using Shared.Common.DomainModel.Commons;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.LinearMotor
{
    using Compare = Siemens.Sizer.Significance.Compare;
    /// <summary>
    /// Builds linear-motor product data and picks characteristic curves from database records.
    /// </summary>
    internal static class LinearMotorCommonMethods
{
    /// <summary>
    /// Returns null only when the primary section record is missing; every other input may be null
    /// and is passed on as null.
    /// </summary>
    public static LinearMotorProductData? MakeLinearMotorProductData(LinearMotorPrimarySectionDb? primarySectionBasicDb,
                                                                              LinearMotorPrimaryOperationalDb? primarySectionOpDb,
                                                                              LinearMotorWaterCoolingDb? waterCoolingDb,
                                                                              LinearMotorCurveDb? curveDbMain,
                                                                              LinearMotorCurveDb? curveDbSecondary)
    {
        if (primarySectionBasicDb is null)
        {
            return null;
        }
        
        LinearMotorCurves? curveData = null;
        
        // Curves are converted only with operational data, since the conversion needs the rated
        // force and the velocity at rated force.
        if (primarySectionOpDb is not null)
        {
            curveData = ConverterMethods.ConvertToLinearMotorCurves(curveDbMain, curveDbSecondary, primarySectionOpDb.V_at_FRated, primarySectionOpDb.F_Rated);
        }
        
        return new LinearMotorProductData(
                                          productId: new ProductId(
                                                                   orderNumber: primarySectionBasicDb.OrderNumber,
                                                                   shortOptions: string.Empty),
                                          basicData: primarySectionBasicDb.ToSizerObject(),
                                          
                                          opData: primarySectionOpDb?.ToSizerObject(),
                                          
                                          waterCoolingData: waterCoolingDb?.ToSizerObject(),
                                          
                                          curves: curveData,
                                          
                                          isOpDataAvailable: primarySectionOpDb is not null);
    }

    /// <summary>
    /// Picks the curve whose reference voltage is nearest the terminal voltage as main, and a
    /// neighbouring curve as secondary. An empty list gives (null, null). A single curve gives
    /// (main, null).
    /// </summary>
    public static (LinearMotorCurveDb? MainCurve, LinearMotorCurveDb? SecondaryCurve) GetMainAndSecondaryLinearCurves(List<LinearMotorCurveDb> curves, double terminalVoltage)
    {
        var deltaRefMain = double.MaxValue;
        var isSecondaryLowerThanMain = false;
        LinearMotorCurveDb? lowerVoltageCurveToVs = null;
        LinearMotorCurveDb? nextLowerVoltageCurveToVs = null;
        LinearMotorCurveDb? nextHigherVoltageCurveToVs = null;
        
        foreach (var curve in curves)
        {
            // Use the curve with the smaller difference between the terminal voltage and the reference voltage as the main curve.
            if (Compare.Double.IsLower(Math.Abs(curve.ReferenceVoltage - terminalVoltage), deltaRefMain))
            {
                lowerVoltageCurveToVs = curve;
                deltaRefMain = Math.Abs(curve.ReferenceVoltage - terminalVoltage);
            }
            // If the difference between the terminal voltage and the reference voltage is the same, 
            // use the curve with the higher reference voltage as the main curve
            else if (Compare.Double.IsEqual(Math.Abs(curve.ReferenceVoltage - terminalVoltage), deltaRefMain)
                     && curve.ReferenceVoltage > lowerVoltageCurveToVs?.ReferenceVoltage)
            {
                lowerVoltageCurveToVs = curve;
            }
        }
        
        if (lowerVoltageCurveToVs is null)
        {
            return (null, null);
        }
        
        // A main curve above the terminal voltage means the secondary is looked for below it
        // first.
        if (Compare.Double.IsGreater(lowerVoltageCurveToVs.ReferenceVoltage, terminalVoltage))
        {
            isSecondaryLowerThanMain = true;
        }
        var deltaRefHigher = double.MaxValue;
        var deltaRefLower = double.MaxValue;
        var areAllRefVsEqual = true;
        foreach (var curve in curves)
        {
            // Matching is by Id, so a different record with the same voltage is not skipped here.
            if (curve.Id == lowerVoltageCurveToVs.Id)
            {
                continue;
            }
            
            // If another curve has the same reference voltage as the main curve, no curves are returned.
            if (Compare.Double.IsEqual(curve.ReferenceVoltage, lowerVoltageCurveToVs.ReferenceVoltage))
            {
                areAllRefVsEqual = false;
                break;
            }
            
            // Find the higher reference voltage curve, that is closer to the terminal voltage and is higher than the terminal voltage. 
            if (Compare.Double.IsGreater(curve.ReferenceVoltage, terminalVoltage) && Compare.Double.IsLower(Math.Abs(curve.ReferenceVoltage - terminalVoltage), deltaRefLower))
            {
                nextHigherVoltageCurveToVs = curve;
                deltaRefLower = Math.Abs(curve.ReferenceVoltage - terminalVoltage);
            }
            
            // Find the lower reference voltage curve, that is closer to the terminal voltage and is lower than the terminal voltage. 
            if (Compare.Double.IsLower(curve.ReferenceVoltage, terminalVoltage) && Compare.Double.IsLower(Math.Abs(curve.ReferenceVoltage - terminalVoltage), deltaRefHigher))
            {
                nextLowerVoltageCurveToVs = curve;
                deltaRefHigher = Math.Abs(curve.ReferenceVoltage - terminalVoltage);
            }
        }
        
        if (!areAllRefVsEqual)
        {
            return (null, null);
        }
        
        // If the main curve is lower than the terminal voltage, choose the next curve that is nearest to the terminal voltage (Higher curve).
        // Else, choose the next curve that is nearest to the terminal voltage (Lower curve). 
        if (!isSecondaryLowerThanMain)
        {
            if (nextHigherVoltageCurveToVs is not null)
            {
                nextLowerVoltageCurveToVs = nextHigherVoltageCurveToVs;
            }
            else if (nextLowerVoltageCurveToVs is not null)
            {
                nextLowerVoltageCurveToVs = nextLowerVoltageCurveToVs;
            }
        }
        else
        {
            if (nextLowerVoltageCurveToVs is not null)
            {
                nextLowerVoltageCurveToVs = nextLowerVoltageCurveToVs;
            }
            else if (nextHigherVoltageCurveToVs is not null)
            {
                nextLowerVoltageCurveToVs = nextHigherVoltageCurveToVs;
            }
        }
        
        return (lowerVoltageCurveToVs, nextLowerVoltageCurveToVs);
    }

    public static LinearMotorSecondaryData? MakeLinearMotorSecondaryData(LinearMotorSecondarySectionDb? secondarySectionDb)
    {
        if (secondarySectionDb is null)
        {
            return null;
        }

        return secondarySectionDb.ToSizerObject();
    }
}
}
