/*
 * Fetches motor–gearbox combination data through the motor database adapter and derives the
 * gearbox input data for a given ratio. Equality ignores the adapter: any two instances compare
 * equal and share hash code 0, so all instances are interchangeable wherever equality or hashing
 * is used.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;
using Enums = Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

public class SystemicDataAtGearboxProvider : EqualityComparerBase<SystemicDataAtGearboxProvider>, ISystemicDataAtGearboxProvider
{
    private IDBAdapterForMotors DbAdapterMotor { get; }

    public SystemicDataAtGearboxProvider(IDBAdapterForMotors dbAdapterMotor)
    {
        DbAdapterMotor = dbAdapterMotor;
    }

    public (SystemicDataAtGearboxInput, SystemicDataAtGearboxOutput) GetSystemicDataAtGearbox(string baseTypeOrderNumber, string baseTypeShortOptions, string gearboxId,
        double gearboxRatio, int? freqConvSeriesId, double referenceVoltage, Enums.GearLubricant? gearLubricant)
    {
        var gearboxData = DbAdapterMotor.GetMotorGearBoxCombinationData(
            baseTypeOrderNumber, baseTypeShortOptions,
            gearboxId, freqConvSeriesId, referenceVoltage, gearLubricant
        );

        // A missing combination yields (null, null). Otherwise the fetched record itself serves as
        // the output element, next to the input built from it and the ratio.
        return gearboxData == null ? (null, null) : (GearboxCalculator.CreateSystemicDataAtGearboxInputFrom(gearboxData, gearboxRatio), gearboxData);
    }

    public override bool Equals(object obj) => obj is SystemicDataAtGearboxProvider;

    public override int GetHashCode() => 0;
}
