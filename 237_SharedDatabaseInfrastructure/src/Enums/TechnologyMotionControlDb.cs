/*
 * Marks seven motion control options as bit flags from 1 to 64, each tagged with an uppercase
 * DbString code; SpeedControlled with PositioningViaEpos gives 3.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum TechnologyMotionControlDb
    {
        [DbString("SPEED")]
        SpeedControlled = 1,
        [DbString("POS_EPOS")]
        PositioningViaEpos = 2,
        [DbString("POS_SIMATIC")]
        PositioningViaSimatic = 4,
        [DbString("MC_SINAMICS_TEC")]
        MotionControlViaSinamicsTec = 8,
        [DbString("MC_SIMATIC")]
        MotionControlViaSimatic = 16,
        [DbString("MC_SIMOTION")]
        MotionControlViaSimotion = 32,
        /// <summary>
        /// A trailing comma after the last member is allowed and adds no member.
        /// </summary>
        [DbString("NC_SINUMERIK")]
        NumericControlViaSinumerik = 64,
    }
}
