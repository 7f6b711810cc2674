/*
 * Links one operational record to one curve record. It repeats the operational record's
 * OrderNumber, CoolingMethod and RefVoltage and adds a CurveId, and each side's collection holds
 * these rows.
 */
namespace Shared.Database.Infrastructure.Entities.LinearMotor;

using Shared.Database.Infrastructure.Enums;

public class LinearMotorCurveCombinationDb
{
    public string OrderNumber { get; set; }

    public LinearMotorCoolingMethodsDb CoolingMethod { get; set; }

    public double RefVoltage { get; set; }

    public int CurveId { get; set; }

    public LinearMotorPrimaryOperationalDb Operational { get; set; }

    public LinearMotorCurveDb Curve { get; set; }
}
