/*
 * Pairs each of nine AxisType values with a string identifier and hands that fixed table to
 * EnumMapperBase<AxisType>; the class adds no members, so any lookup behaviour comes from the base
 * class.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    public class AxisTypeEnumMapper : EnumMapperBase<AxisType>
    {
        /// <summary>
        /// The collection initializer calls Dictionary.Add for each pair, so listing an AxisType
        /// twice throws ArgumentException when the mapper is built. A value left out simply has no
        /// entry. Identifiers do not follow enum names (PlcS71500PositionAxis maps to
        /// ID_Positioning_Axis), so renaming one side leaves the other unchanged.
        /// </summary>
        public AxisTypeEnumMapper()
            : base(
                new Dictionary<AxisType, string>
                {
                    {
                        AxisType.PlcS71500SpeedAxis,
                        "ID_Speed_Axis"
                    },
                    {
                        AxisType.PlcS71500PositionAxis,
                        "ID_Positioning_Axis"
                    },
                    {
                        AxisType.PlcS71500SynchronousAxis,
                        "ID_Synchronous_Axis"
                    },
                    {
                        AxisType.NcInterpolationAxis,
                        "ID_NC_Interpolation_Axis"
                    },
                    {
                        AxisType.ExternalPlcAuxiliaryAxis,
                        "ID_ExternalPlcAuxiliary_Axis"
                    },
                    {
                        AxisType.NcInterpolationSpindle,
                        "ID_NC_Interpolation_Spindle_Axis"
                    },
                    {
                        AxisType.NcPositionAxis,
                        "ID_NcPosition_Axis"
                    },
                    {
                        AxisType.NcAuxiliarySpindle,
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
