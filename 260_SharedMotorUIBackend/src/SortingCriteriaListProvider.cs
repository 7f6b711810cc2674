/*
 * Maps a motor configuration to the fixed list of sorting criteria offered for it, using static
 * lists built once and shared by every caller. Non-geared motors are resolved directly by motor
 * solution. Geared motors are resolved first by gearbox category and then by motor solution. Drive
 * systems and linear motors get one list each with no inputs. Any combination without a matching
 * list gets the shared empty list instead of null, so callers can enumerate the result without a
 * null check.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using System.Collections.Generic;

namespace Shared.Motor.UI.Backend
{
    public static class SortingCriteriaListProvider
    {
        /// <summary>
        /// Shared empty result for every unsupported combination in the methods below; it yields
        /// zero criteria rather than null.
        /// </summary>
        public static readonly IReadOnlyList<SortingCriteria> NotSupportedSortingCriteriaList = new List<SortingCriteria>();

        public static readonly IReadOnlyList<SortingCriteria> NonGearedMainsMotorAtConverterSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.Weight,
            SortingCriteria.Length,
        };

        public static readonly IReadOnlyList<SortingCriteria> NonGearedServoSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.InertiaClass,
            SortingCriteria.Length,
        };

        /// <summary>
        /// Same contents as the converter-duty list below, but kept as a separate instance so
        /// either can be changed alone.
        /// </summary>
        public static readonly IReadOnlyList<SortingCriteria> SimogearMainsMotorAtConverterSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.Weight,
            SortingCriteria.GearboxSize,
        };

        public static readonly IReadOnlyList<SortingCriteria> SimogearConverterDutyMotorSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.Weight,
            SortingCriteria.GearboxSize,
        };

        /// <summary>
        /// Same contents as the planetary servo list below, but a separate instance; it adds
        /// GearboxSize to the non-geared servo criteria.
        /// </summary>
        public static readonly IReadOnlyList<SortingCriteria> SimogearServoSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.InertiaClass,
            SortingCriteria.Length,
            SortingCriteria.GearboxSize,
        };

        public static readonly IReadOnlyList<SortingCriteria> PlanetaryServoSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.InertiaClass,
            SortingCriteria.Length,
            SortingCriteria.GearboxSize,
        };

        public static readonly IReadOnlyList<SortingCriteria> DriveSystemSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.InputVoltage,
            SortingCriteria.GearboxSize,
        };

        public static readonly IReadOnlyList<SortingCriteria> LinearMotorSortingCriteriaList = new List<SortingCriteria>()
        {
            SortingCriteria.FrameSize,
            SortingCriteria.DesignNoLDM,
            SortingCriteria.NoFlowUnits,
        };

        public static IReadOnlyList<SortingCriteria> GetSortingCriteria4NonGearedMotor(MotorSolution motorSolution)
        {
            // The two named solutions are matched before the servo test. A non-geared
            // ConverterDutyMotor deliberately gets no criteria.
            switch (motorSolution)
            {
                case MotorSolution.MainsMotorAtConverter:
                    return NonGearedMainsMotorAtConverterSortingCriteriaList;
                case MotorSolution.ConverterDutyMotor:
                    return NotSupportedSortingCriteriaList;
                default:
                    // Every other solution is classified by IsTreatedAsServo. Servo-like solutions
                    // share one list, and anything else is unsupported.
                    if (motorSolution.IsTreatedAsServo())
                    {
                        return NonGearedServoSortingCriteriaList;
                    }
                    return NotSupportedSortingCriteriaList;
            }
        }

        public static IReadOnlyList<SortingCriteria> GetSortingCriteria4GearedMotor(
            GearboxCategory? gearboxCategory,
            MotorSolution motorSolution)
        {
            // A null category, or any category not listed, matches no case and falls through to
            // the empty list. For example, (null, MainsMotorAtConverter) yields
            // NotSupportedSortingCriteriaList.
            switch (gearboxCategory)
            {
                case GearboxCategory.Standard:
                    return GetSortingCriteriaListForSimogear(motorSolution);
                case GearboxCategory.Planetary:
                // ExtraLowVoltageServo gearboxes share the planetary lookup, so they get the same
                // criteria as Planetary.
                case GearboxCategory.ExtraLowVoltageServo:
                    return GetSortingCriteriaListForPlanetary(motorSolution);
            }
            return NotSupportedSortingCriteriaList;
        }

        /// <summary>
        /// Takes no input, so every drive system gets the same list regardless of configuration.
        /// </summary>
        public static IReadOnlyList<SortingCriteria> GetSortingCriteria4DriveSystem()
        {
            return DriveSystemSortingCriteriaList;
        }

        public static IReadOnlyList<SortingCriteria> GetSortingCriteriaListForPlanetary(MotorSolution motorSolution)
        {
            switch (motorSolution)
            {
                // Planetary gearboxes support only servo-treated solutions. Mains and
                // converter-duty motors both get the empty list here.
                case MotorSolution.MainsMotorAtConverter:
                case MotorSolution.ConverterDutyMotor:
                    return NotSupportedSortingCriteriaList;
                default:
                    if (motorSolution.IsTreatedAsServo())
                    {
                        return PlanetaryServoSortingCriteriaList;
                    }
                    return NotSupportedSortingCriteriaList;
            }
        }

        public static IReadOnlyList<SortingCriteria> GetSortingCriteriaListForSimogear(MotorSolution motorSolution)
        {
            // Unlike the planetary lookup, Simogear gearboxes support both mains and
            // converter-duty motors as well as servo-treated ones.
            switch (motorSolution)
            {
                case MotorSolution.MainsMotorAtConverter:
                    return SimogearMainsMotorAtConverterSortingCriteriaList;
                case MotorSolution.ConverterDutyMotor:
                    return SimogearConverterDutyMotorSortingCriteriaList;
                default:
                    if (motorSolution.IsTreatedAsServo())
                    {
                        return SimogearServoSortingCriteriaList;
                    }
                    return NotSupportedSortingCriteriaList;
            }
        }

        public static IReadOnlyList<SortingCriteria> GetSortingCriteria4LinearMotor()
        {
            return LinearMotorSortingCriteriaList;
        }
    }
}
