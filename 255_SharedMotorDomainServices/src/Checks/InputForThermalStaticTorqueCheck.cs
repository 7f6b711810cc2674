/*
 * Immutable input for a thermal static-torque check. It holds the static load points as 2D curve
 * points and a motor static thermal work load that may be null, both fixed at construction.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
namespace Shared.Motor.DomainServices.Checks;

public class InputForThermalStaticTorqueCheck
{
    public InputForThermalStaticTorqueCheck(IReadOnlyList<CurvePoint2D> staticLoadPoints,
                                            double? motorStaticWorkLoadThermal)
    {
        StaticLoadPoints = staticLoadPoints;
        MotorStaticWorkLoadThermal = motorStaticWorkLoadThermal;
    }
    public IReadOnlyList<CurvePoint2D> StaticLoadPoints { get; }
    public double? MotorStaticWorkLoadThermal { get; }
}
