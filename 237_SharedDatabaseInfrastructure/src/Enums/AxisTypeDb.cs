/*
 * Axis type flags, one bit each from 1 to 256, with DbString codes; combinations add up, e.g.
 * SpeedControlled | NcPosition is 130.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

[Flags]
public enum AxisTypeDb
{
    [DbString("POS_EPOS")] DriveBasedPositioning = 1,
    [DbString("SPEED")] SpeedControlled = 2,
    [DbString("POS_SIMATIC")] PlcBasedPositioning = 4,
    [DbString("SYNC_AXIS")] Synchronous = 8,
    [DbString("E_P_AUX_AXIS")] ExternalPlcAuxiliary = 16,
    [DbString("NC_INT_AXIS")] NcInterpolation = 32,
    [DbString("NC_INT_SP_AXIS")] NcInterpolationSpindle = 64,
    [DbString("NC_POS_AXIS")] NcPosition = 128,
    [DbString("NC_AUX_SP_AXIS")] NcAuxiliarySpindle = 256
}
