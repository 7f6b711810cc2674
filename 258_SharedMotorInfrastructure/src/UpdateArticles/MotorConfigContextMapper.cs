using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.UpdateArticles;
using System;

namespace Shared.Motor.Infrastructure.UpdateArticles
{
    /// <summary>
    /// Translates motor domain settings into the integer codes the Configuration Engine expects;
    /// unmapped values throw NotSupportedException.
    /// </summary>
    public class MotorConfigContextMapper : EqualityComparerBase<MotorConfigContextMapper>, IMotorConfigContextMapper
    {
        /// <summary>
        /// The mapping is shifted, not name-for-name: IC410 maps to code IC411 and SelfCooledTENV
        /// maps to code IC410. IC415 maps to the literal 3.
        /// </summary>
        public int CoolingMethod(CoolingMethod coolingMethod) => 
            coolingMethod switch
            {
                DomainModel.Enums.CoolingMethod.IC410
                    => (int)Enums.CoolingType.IC411,
                DomainModel.Enums.CoolingMethod.SelfCooledTENV
                    => (int)Enums.CoolingType.IC410,
                DomainModel.Enums.CoolingMethod.Closed_IP55
                    => (int)Enums.CoolingType.IC416,
                DomainModel.Enums.CoolingMethod.IC415
                    => 3,
                DomainModel.Enums.CoolingMethod.Open
                    => (int)Enums.CoolingType.IC427,
                _ => throw new NotSupportedException($"The {nameof(CoolingMethod)} input not supported by Configuration Engine")
            };

        /// <summary>
        /// WaterCooled maps to the literal 3, the same value IC415 gets in the overload above.
        /// </summary>
        public int CoolingMethod(CoolingMethodLinearMotor coolingMethodLinear) =>
            coolingMethodLinear switch
            {
                DomainModel.Enums.CoolingMethodLinearMotor.AirCooled
                    => (int)Enums.CoolingType.IC416,
                DomainModel.Enums.CoolingMethodLinearMotor.WaterCooled 
                    => 3,
                _ => throw new NotSupportedException($"The {nameof(CoolingMethod)} input for linear motors not supported by Configuration Engine")
            };

        public int SecondarySectionType(SecondarySectionConfiguration secondarySectionConfig) =>
            secondarySectionConfig switch
            {
                SecondarySectionConfiguration.Closed => (int)Enums.SecondaryCooling.Pump,
                SecondarySectionConfiguration.Open => (int)Enums.SecondaryCooling.SurfaceTub,
                _ => throw new NotSupportedException($"The {nameof(SecondarySectionConfiguration)} input for linear motors not supported by Configuration Engine")
            };

        /// <summary>
        /// Null passes through as null, so an unset temperature class sends no code. Any non-null
        /// value outside the three listed throws.
        /// </summary>
        public int? TemperatureClass(Common.DomainModel.Commons.Enums.TemperatureClass? temperatureClass) =>
            temperatureClass switch
            {
                null => null,
                Common.DomainModel.Commons.Enums.TemperatureClass._130 => (int)Enums.TemperatureClass._130,
                Common.DomainModel.Commons.Enums.TemperatureClass._155 => (int)Enums.TemperatureClass._155,
                Common.DomainModel.Commons.Enums.TemperatureClass._180 => (int)Enums.TemperatureClass._180,
                _ => throw new NotSupportedException($"The {nameof(TemperatureClass)} input is not supported by Configuration Engine")
            };

        public int Connection(DomainModel.Enums.Connection connection) =>
            connection switch
            {
                DomainModel.Enums.Connection.Star => (int)Enums.Connection.Star,
                DomainModel.Enums.Connection.Delta => (int)Enums.Connection.Delta,
                _ => throw new NotSupportedException($"The {nameof(Connection)} input not supported by Configuration Engine")
            };

        /// <summary>
        /// The code depends on both the mounting position and the output side; each position has a
        /// separate OpSi code for the opposite side.
        /// </summary>
        public int? MountingPosition(DomainModel.Enums.MountingPositions positions, DomainModel.Enums.OutputSide outputSide)
        {
            switch (outputSide)
            {
                case DomainModel.Enums.OutputSide.Drive:
                    return positions switch
                    {
                        DomainModel.Enums.MountingPositions.IM1041 => (int)Enums.EShaftPositions.Horizontal,
                        DomainModel.Enums.MountingPositions.IM4131 => (int)Enums.EShaftPositions.HangingWall,
                        DomainModel.Enums.MountingPositions.IM1061 => (int)Enums.EShaftPositions.Vertical1,
                        DomainModel.Enums.MountingPositions.IM3011 => (int)Enums.EShaftPositions.Vertical2,
                        DomainModel.Enums.MountingPositions.IM1051 => (int)Enums.EShaftPositions.Vertical3,
                        DomainModel.Enums.MountingPositions.IM3031 => (int)Enums.EShaftPositions.VerticalFoot,
                        _ => throw new NotSupportedException($"The {nameof(MountingPosition)} input not supported by Configuration Engine")
                    };
                case DomainModel.Enums.OutputSide.Opposite:
                    return positions switch
                    {
                        DomainModel.Enums.MountingPositions.IM1041 => (int)Enums.EShaftPositions.HorizontalOpSi,
                        DomainModel.Enums.MountingPositions.IM4131 => (int)Enums.EShaftPositions.HangingWallOpSi,
                        DomainModel.Enums.MountingPositions.IM1061 => (int)Enums.EShaftPositions.Vertical1OpSi,
                        DomainModel.Enums.MountingPositions.IM3011 => (int)Enums.EShaftPositions.Vertical2OpSi,
                        DomainModel.Enums.MountingPositions.IM1051 => (int)Enums.EShaftPositions.Vertical3OpSi,
                        DomainModel.Enums.MountingPositions.IM3031 => (int)Enums.EShaftPositions.VerticalFootOpSi,
                        _ => throw new NotSupportedException($"The {nameof(MountingPosition)} input not supported by Configuration Engine")
                    };
                // Any output side other than Drive or Opposite throws, even when the position
                // itself is supported.
                default:
                    throw new NotSupportedException($"The {nameof(MountingPosition)} input not supported by Configuration Engine");
            }
        }

        /// <summary>
        /// Every instance counts as equal to any other, since the mapper holds no state.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            return obj is MotorConfigContextMapper;
        }

        /// <summary>
        /// Constant hash, consistent with Equals treating all instances as equal.
        /// </summary>
        public override int GetHashCode() => 0;
    }
}
