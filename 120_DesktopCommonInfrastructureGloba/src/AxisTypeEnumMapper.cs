using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    /// <summary>
    /// Maps each AxisType to the resource text key used to display it. Keys follow no single naming
    /// pattern (e.g. "ID_NcPosition_Axis" beside "ID_NC_Interpolation_Axis"), so a new or renamed
    /// entry must match the resource key exactly. Every AxisType value that is displayed needs an
    /// entry here.
    /// </summary>
    public class AxisTypeEnumMapper : EnumMapperBase<AxisType>
    {
        public AxisTypeEnumMapper()
            : base(
                new Dictionary<AxisType, string>
                {
                    {
                        AxisType.SpeedAxis,
                        "ID_Speed_Axis"
                    },
                    {
                        AxisType.PositioningAxis,
                        "ID_Positioning_Axis"
                    },
                    {
                        AxisType.SynchronousAxis,
                        "ID_Synchronous_Axis"
                    },
                    {
                        AxisType.NCInterpolationAxis,
                        "ID_NC_Interpolation_Axis"
                    },
                    {
                        AxisType.ExternalPlcAuxiliaryAxis,
                        "ID_ExternalPlcAuxiliary_Axis"
                    },
                    {
                        AxisType.NCInterpolationSpindleAxis,
                        "ID_NC_Interpolation_Spindle_Axis"
                    },
                    {
                        AxisType.NCPositionAxis,
                        "ID_NcPosition_Axis"
                    },
                    {
                        AxisType.NCAuxiliarySpindleAxis,
                        "ID_NcAuxiliary_Spindle_Axis"
                    },
                    {
                        AxisType.DriveControlledAxis,
                        "ID_DriveControlledAxis"
                    }
                })
        { }
    }
}
