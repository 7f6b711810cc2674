/*
 * Translates motor configuration enums from the domain model into the integer codes of the
 * configuration engine's enums. Each method is a switch over its input: a listed value maps to its
 * code, and any value not listed throws NotSupportedException rather than falling back to a
 * default. Mounting position depends on both the position and the output side, and equality treats
 * every instance of the mapper as the same.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.UpdateArticles;
using System;

namespace Shared.Motor.Infrastructure.UpdateArticles
{
    /// <summary>
    /// Declares no fields, so instances are interchangeable; the Equals and GetHashCode overrides
    /// below make that explicit for the equality comparer base.
    /// </summary>
    public class MotorConfigContextMapper : EqualityComparerBase<MotorConfigContextMapper>, IMotorConfigContextMapper
    {
        /// <summary>
        /// Natural cooling (totally enclosed) maps to code IC410, self ventilated to IC411, forced
        /// ventilated to IC416, open circuit to IC427; water cooling (IC415) maps to the literal 3.
        /// </summary>
        public int CoolingMethod(CoolingMethod coolingMethod) => 
            coolingMethod switch
            {
                DomainModel.Enums.CoolingMethod.SelfVentilated
                    => (int)Enums.CoolingType.IC411,
                DomainModel.Enums.CoolingMethod.NaturalCooling
                    => (int)Enums.CoolingType.IC410,
                DomainModel.Enums.CoolingMethod.ForceVentilated
                    => (int)Enums.CoolingType.IC416,
                DomainModel.Enums.CoolingMethod.WaterCooling
                    => 3,
                DomainModel.Enums.CoolingMethod.OpenCircuitVentilation
                    => (int)Enums.CoolingType.IC427,
                _ => throw new NotSupportedException($"The {nameof(CoolingMethod)} input not supported by Configuration Engine")
            };

        /// <summary>
        /// WaterCooling maps to the literal 3, the same value water cooling gets in the overload above.
        /// </summary>
        public int CoolingMethod(CoolingMethodLinearMotor coolingMethodLinear) =>
            coolingMethodLinear switch
            {
                DomainModel.Enums.CoolingMethodLinearMotor.SelfCooling
                    => (int)Enums.CoolingType.IC416,
                DomainModel.Enums.CoolingMethodLinearMotor.WaterCooling
                    => 3,
                _ => throw new NotSupportedException($"The {nameof(CoolingMethod)} input for linear motors not supported by Configuration Engine")
            };

        /// <summary>
        /// Only two secondary section configurations are mapped; any other value throws
        /// NotSupportedException.
        /// </summary>
        public int SecondarySectionType(SecondarySectionConfiguration secondarySectionConfig) =>
            secondarySectionConfig switch
            {
                SecondarySectionConfiguration.Standard => (int)Enums.SecondaryCooling.Pump,
                SecondarySectionConfiguration.StandardWithExtension => (int)Enums.SecondaryCooling.SurfaceTub,
                _ => throw new NotSupportedException($"The {nameof(SecondarySectionConfiguration)} input for linear motors not supported by Configuration Engine")
            };

        /// <summary>
        /// Null passes straight through, so an unset temperature class stays unset; each listed
        /// rated class maps to a thermal class code, for example F105K becomes the code for class
        /// 155.
        /// </summary>
        public int? TemperatureClass(Common.DomainModel.Commons.Enums.TemperatureClass? temperatureClass) =>
            temperatureClass switch
            {
                null => null,
                Common.DomainModel.Commons.Enums.TemperatureClass.B80K => (int)Enums.TemperatureClass._130,
                Common.DomainModel.Commons.Enums.TemperatureClass.F105K => (int)Enums.TemperatureClass._155,
                Common.DomainModel.Commons.Enums.TemperatureClass.H130K => (int)Enums.TemperatureClass._180,
                _ => throw new NotSupportedException($"The {nameof(TemperatureClass)} input is not supported by Configuration Engine")
            };

        /// <summary>
        /// Star, Delta and DflyPow map one to one onto the engine's connection codes of the same
        /// names; any other connection throws.
        /// </summary>
        public int Connection(DomainModel.Enums.Connection connection) =>
            connection switch
            {
                DomainModel.Enums.Connection.Star => (int)Enums.Connection.Star,
                DomainModel.Enums.Connection.Delta => (int)Enums.Connection.Delta,
                DomainModel.Enums.Connection.DflyPow => (int)Enums.Connection.DflyPow,
                _ => throw new NotSupportedException($"The {nameof(Connection)} input not supported by Configuration Engine")
            };

        /// <summary>
        /// The output side chooses between two parallel tables: side A uses the plain shaft
        /// positions and side B the matching OpSi variants. For example, M3 on side A gives
        /// Vertical1 and M3 on side B gives Vertical1OpSi. Although the return type is nullable,
        /// every path here returns a value or throws.
        /// </summary>
        public int? MountingPosition(DomainModel.Enums.MountingPositions positions, DomainModel.Enums.OutputSide outputSide)
        {
            switch (outputSide)
            {
                case DomainModel.Enums.OutputSide.A:
                    return positions switch
                    {
                        DomainModel.Enums.MountingPositions.M1 => (int)Enums.EShaftPositions.Horizontal,
                        DomainModel.Enums.MountingPositions.M2 => (int)Enums.EShaftPositions.HangingWall,
                        DomainModel.Enums.MountingPositions.M3 => (int)Enums.EShaftPositions.Vertical1,
                        DomainModel.Enums.MountingPositions.M4 => (int)Enums.EShaftPositions.Vertical2,
                        DomainModel.Enums.MountingPositions.M5 => (int)Enums.EShaftPositions.Vertical3,
                        DomainModel.Enums.MountingPositions.M6 => (int)Enums.EShaftPositions.VerticalFoot,
                        _ => throw new NotSupportedException($"The {nameof(MountingPosition)} input not supported by Configuration Engine")
                    };
                case DomainModel.Enums.OutputSide.B:
                    return positions switch
                    {
                        DomainModel.Enums.MountingPositions.M1 => (int)Enums.EShaftPositions.HorizontalOpSi,
                        DomainModel.Enums.MountingPositions.M2 => (int)Enums.EShaftPositions.HangingWallOpSi,
                        DomainModel.Enums.MountingPositions.M3 => (int)Enums.EShaftPositions.Vertical1OpSi,
                        DomainModel.Enums.MountingPositions.M4 => (int)Enums.EShaftPositions.Vertical2OpSi,
                        DomainModel.Enums.MountingPositions.M5 => (int)Enums.EShaftPositions.Vertical3OpSi,
                        DomainModel.Enums.MountingPositions.M6 => (int)Enums.EShaftPositions.VerticalFootOpSi,
                        _ => throw new NotSupportedException($"The {nameof(MountingPosition)} input not supported by Configuration Engine")
                    };
                // Any output side other than A (drive) or B (opposite) throws, even when the position
                // itself is supported.
                default:
                    throw new NotSupportedException($"The {nameof(MountingPosition)} input not supported by Configuration Engine");
            }
        }

        /// <summary>
        /// Any object that is a MotorConfigContextMapper, including a derived one, compares equal;
        /// null and objects of other types do not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            return obj is MotorConfigContextMapper;
        }

        /// <summary>
        /// A constant hash keeps GetHashCode consistent with Equals, since all instances are equal
        /// and therefore must hash alike.
        /// </summary>
        public override int GetHashCode() => 0;
    }
}
