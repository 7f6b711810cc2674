/*
 * Lists seven output options, each with a DbString text equal to its name.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OutputOptionsDb
    {
        /// <summary>
        /// Numbering starts at 1, so VPM is 7 and the default value 0 matches no member.
        /// </summary>
        [DbString("MotorReactor")]
        MotorReactor = 1,
        [DbString("TwoMotorReactors")]
        TwoMotorReactors,
        [DbString("SinusFilter")]
        SinusFilter,
        [DbString("DuDtFilter")]
        DuDtFilter,
        [DbString("DuDtFilterCompact")]
        DuDtFilterCompact,
        [DbString("ThreeMotorReactors")]
        ThreeMotorReactors,
        [DbString("VPM")]
        VPM
    }
}
