/*
 * Builds a one-segment synchronous-motor current calculator from linear-motor product data and
 * uses it to compute motor current for a load cycle, a set of load characteristics, a braking ramp
 * or a single load point. Every public entry point builds a fresh calculator through
 * GetCurrentCalculator4Linear. The calculator is assembled from a voltage limit provider, a
 * torque-building current calculator fed with the force/current interpolation points, and an
 * inductance saturator. The cycle and characteristics overloads pass it on to CurrentCalculator
 * together with OpData.I_0 as the stall current. The single-point paths call GetCurrentForSegment
 * directly, and nothing is kept between calls.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.FieldWeakeningCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.CurrentCalculations;

public static class CurrentCalculator4Linear
{
    /// <summary>
    /// Computes currents with their course over the load cycle, returning null only when no segment
    /// calculator is available; otherwise the outcome, including the meaning of currentCalcAllowed,
    /// comes from CurrentCalculator.CalculateCurrentsWithCourse.
    /// </summary>
    public static MotorCurrentsForLoadWithCourse? CalculateCurrents(bool currentCalcAllowed,
                                                                   double dcLinkVoltage,
                                                                   double terminalVoltage,
                                                                   ILoadCycleAtStage loadCycle4Dimensioning,
                                                                   LinearMotorProductData productData)
    {
        MotorCurrentsForLoadWithCourse? motorCurrentsForLoadWithCourse = null;
        // The calculator depends only on the DC link voltage and the product data, so it is built
        // once and reused for every segment of the cycle.
        ICurrentCalculatorForOneSegment?                currentCalculatorForOneSegment      = GetCurrentCalculator4Linear(dcLinkVoltage, productData);
        if (currentCalculatorForOneSegment != null)
        {
            // I_0 is passed as the stall current; the null-conditional chain hands over null when
            // productData or OpData is null.
            motorCurrentsForLoadWithCourse = CalculateCurrentsWithCourse(currentCalcAllowed,
                                                                         loadCycle4Dimensioning, currentCalculatorForOneSegment, (SZDouble?)(productData?.OpData?.I_0));
        }

        return motorCurrentsForLoadWithCourse;
    }

    /// <summary>
    /// Same flow as the load-cycle overload, but for load characteristics, and it yields
    /// MotorCurrentsForLoad without a course.
    /// </summary>
    public static MotorCurrentsForLoad? CalculateCurrents(bool currentCalcAllowed,
                                                         double dcLinkVoltage,
                                                         ILoadCharacteristics loadCharacteristic,
                                                         LinearMotorProductData productData)
    {
        MotorCurrentsForLoad? motorCurrentsForLoadWithCourse = null;
        ICurrentCalculatorForOneSegment?      currentCalculatorForOneSegment      = GetCurrentCalculator4Linear(dcLinkVoltage, productData);
        if (currentCalculatorForOneSegment != null)
        {
            motorCurrentsForLoadWithCourse = CalculateCurrents(currentCalcAllowed,
                                                               loadCharacteristic, currentCalculatorForOneSegment,
                                                               (SZDouble?)(productData?.OpData?.I_0));
        }

        return motorCurrentsForLoadWithCourse;
    }
    
    /// <summary>
    /// Current for the braking load of an electrical braking ramp; a missing ramp or a braking load
    /// of zero or below gives null instead of a current.
    /// </summary>
    public static double? CalculateCurrents(double dcLinkVoltage,
                                            IElectricalBrakingRamp? brakingRamp,
                                            LinearMotorProductData productData)
    {
        if (brakingRamp == null || brakingRamp.BrakingLoad <= 0)
            return null;

        // LoadSpeed becomes X and BrakingLoad becomes Y, the order CalculateCurrent expects.
        CurvePoint2D point = new CurvePoint2D(brakingRamp.LoadSpeed, brakingRamp.BrakingLoad);
        return CalculateCurrent(dcLinkVoltage, point, productData);
    }

    /// <summary>
    /// Current for one point, where X is the speed and Y the load force. It returns null for a
    /// missing point, a non-positive load, or a calculator that yields no current.
    /// </summary>
    public static double? CalculateCurrent(double dcLinkVoltage,
                                        CurvePoint2D? loadPoint,
                                        LinearMotorProductData productData)
    {
        // A negative load is rejected here, not converted to its absolute value, although the
        // segment calculator itself ignores signs.
        if (loadPoint == null || loadPoint.Y <= 0)
            return null;

        var calculator = GetCurrentCalculator4Linear(dcLinkVoltage, productData);
        // isTorqueOff is false because a positive load has already been ensured.
        return calculator?.GetCurrentForSegment(loadPoint.X, loadPoint.Y, false);
    }

    /// <summary>
    /// Thin wrapper over CurrentCalculator, letting callers pass a calculator they built
    /// themselves.
    /// </summary>
    public static MotorCurrentsForLoadWithCourse? CalculateCurrentsWithCourse(bool currentCalcAllowed, ILoadCycleAtStage load,
                                                                             ICurrentCalculatorForOneSegment? calculatorForOneSegment, SZDouble? motorStallCurrent)
    {
        return CurrentCalculator.CalculateCurrentsWithCourse(currentCalcAllowed, load, calculatorForOneSegment, motorStallCurrent);
    }

    /// <summary>
    /// Thin wrapper over CurrentCalculator for load characteristics, with a caller-supplied
    /// calculator.
    /// </summary>
    public static MotorCurrentsForLoad? CalculateCurrents(bool currentCalcAllowed, ILoadCharacteristics loadCharacteristics,
                                                         ICurrentCalculatorForOneSegment? calculatorForOneSegment, SZDouble? motorStallCurrent)
    {
        return CurrentCalculator.CalculateCurrents(currentCalcAllowed, loadCharacteristics, calculatorForOneSegment, motorStallCurrent);
    }
    
    #region Calculator Factory Methods

    /// <summary>
    /// Assembles the synchronous-motor segment calculator from OpData and BasicData; productData
    /// and its OpData, BasicData and CurrentInterpolationData are dereferenced without null checks.
    /// </summary>
    private static ICurrentCalculatorForOneSegment? GetCurrentCalculator4Linear(double dcLinkVoltage, LinearMotorProductData productData)
    {
        // The voltage limit provider is constructed with a null argument.
        IVoltageLimitProvider    voltageLimitProvider        = new VoltageLimitProviderSyncWithCurve(null);
        // Two force/current points, F_Max/I_Max and the interpolation type define how force maps
        // to current, together with V_at_FRated and iron power loss.
        ITorqueBuildingCurrentCalculator torqueBuildingCurrentCalculator = TorqueBuildingCurrentCalculator4LinearMotors.Create(
                                                                    new CurrentCurveProviderForSyncMotorsInput(productData.OpData.CurrentInterpolationData.ForcePoint1,
                                                                                                               productData.OpData.CurrentInterpolationData.CurrentPoint1,
                                                                                                               productData.OpData.CurrentInterpolationData.ForcePoint2,
                                                                                                               productData.OpData.CurrentInterpolationData.CurrentPoint2,
                                                                                                               productData.OpData.F_Max, productData.OpData.I_Max,
                                                                                                               productData.OpData.CurrentInterpolationData
                                                                                                               .InterpolationType), 
                                                                    productData.OpData.V_at_FRated,
                                                                    productData.BasicData.PowerLossIron) ;
        // Must be created after the torque-building calculator because it reads that calculator's
        // KT0 and KTMax.
        IInductanceSaturator      inductanceSaturator              = new InductanceSaturator(torqueBuildingCurrentCalculator.KT0, torqueBuildingCurrentCalculator.KTMax, 
                                                                                      productData.BasicData.RotatingFieldInductanceTransverse, productData.BasicData.RotatingFieldInductanceLongitudinal);
        // The number of poles is passed as 0, and I_Max and I_ShortCircuit set the current cap and
        // the short-circuit current used in the field-weakening calculation.
        ICurrentCalculatorForOneSegment currentCalculatorForOneSegment = new CurrentCalculatorForOneSegmentForSyncMotors(
                                                                              new CurrentCalculatorForOneSegmentForSyncMotorsInput(voltageLimitProvider, dcLinkVoltage, 0,
                                                                                                                                   productData.BasicData.InductanceOfSeriesReactor, productData.OpData.I_Max,
                                                                                                                                   productData.OpData.I_ShortCircuit),
                                                                              torqueBuildingCurrentCalculator, inductanceSaturator);

        return currentCalculatorForOneSegment;
    }
    #endregion
}
