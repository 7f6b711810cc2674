/*
 * Holds the operating data of a primary section for one order number, cooling method and reference
 * voltage. It has voltage limits, the F_, V_ and I_ values, thermal values and current
 * interpolation parameters, plus a 3D derating curve. LinearMotorPrimarySectionDb.Operational
 * holds these records. Curves links each record to its curve records through
 * LinearMotorCurveCombinationDb rows.
 */
namespace Shared.Database.Infrastructure.Entities.LinearMotor;

using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;

public class LinearMotorPrimaryOperationalDb
{
    public LinearMotorPrimaryOperationalDb()
    {
        // Curves starts empty, so a new record can take combinations without a null check.
        this.Curves = new List<LinearMotorCurveCombinationDb>();
    }

    /// <summary>
    /// OrderNumber, CoolingMethod and RefVoltage carry the same values as the matching fields on
    /// each LinearMotorCurveCombinationDb in Curves.
    /// </summary>
    public string OrderNumber { get; set; }

    public LinearMotorCoolingMethodsDb CoolingMethod { get; set; }

    public double RefVoltage { get; set; }

    public string Ident { get; set; }

    public double VoltageMin { get; set; }

    public double VoltageMax { get; set; }

    public double MaxDcLinkVoltage { get; set; }

    public double P_Rated { get; set; }

    public double F_Attr { get; set; }

    public double F_Rated { get; set; }

    public double F_Max { get; set; }

    public double F_0 { get; set; }

    public double F_0_Thermal { get; set; }

    public double V_0_Thermal { get; set; }

    public double V_at_FRated { get; set; }

    public double V_at_FMax { get; set; }

    public double V_Max { get; set; }

    public double I_Rated { get; set; }

    public double I_Max { get; set; }

    public double I_0 { get; set; }

    public double I_ShortCircuit { get; set; }

    public double Efficiency { get; set; }

    public double ThermalTimeConstant { get; set; }

    /// <summary>
    /// This is the only nullable value here, so a missing factor stays distinct from zero.
    /// </summary>
    public double? ThermalTimeConstantFactor { get; set; }

    public double CurrentInterpolForce1 { get; set; }

    public double CurrentInterpolForce2 { get; set; }

    public double CurrentInterpolCurrent1 { get; set; }

    public double CurrentInterpolCurrent2 { get; set; }

    public CurrentInterpolationTypeDb CurrentInterpolType { get; set; }

    /// <summary>
    /// Uses 3D points, while the curves on LinearMotorCurveDb use 2D points.
    /// </summary>
    public CurveDataDb<CurvePoint3DDb> DeratingCurveForce { get; set; }

    public ICollection<LinearMotorCurveCombinationDb> Curves { get; set; }
}
