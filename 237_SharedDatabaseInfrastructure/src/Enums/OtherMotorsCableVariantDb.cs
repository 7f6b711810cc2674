/*
 * Maps five cable variants, numbered 0 to 4 in order, to DbString texts that equal their names,
 * except Occ, whose text is uppercase.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OtherMotorsCableVariantDb
    {
        [DbString("OCC")]
        Occ,
        [DbString("WithBrake")]
        WithBrake,
        [DbString("WithoutBrake")]
        WithoutBrake,
        [DbString("LinearSeparate")]
        LinearSeparate,
        [DbString("LinearCombi")]
        LinearCombi
    }
}
