/*
 * Holds fixed lookup tables that decide which short-circuit protection device types a user may
 * choose for an IEC feeder, keyed by kind of load (AC1 or AC3_Motors) and by pole arrangement.
 * Each public method switches first on the load kind and then calls a private helper that switches
 * on the poles. For any other load kind, the methods return false, the enum's default value, or an
 * empty list. The allowed-list helpers and the available-list helpers read the same six tables, so
 * what is offered and what is accepted always agree.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    internal static class FeederIecUserDefinedTypeOfProtectionChecker
    {
        /// <summary>
        /// None is in every one of the six tables, so choosing no protection is allowed for every
        /// covered load and pole combination.
        /// </summary>
        private static readonly List<ShortCircuitProtectionDeviceType> m_Allowed_Types_For_AC1_AND_One_Pole = new List<ShortCircuitProtectionDeviceType>
        {
            ShortCircuitProtectionDeviceType.None,
            ShortCircuitProtectionDeviceType.TransformerProtection_3RV
        };

        /// <summary>
        /// AC1 three-pole is the only combination that allows both breaker types and transformer
        /// protection together.
        /// </summary>
        private static readonly List<ShortCircuitProtectionDeviceType> m_Allowed_Types_For_AC1_AND_Three_Pole = new List<ShortCircuitProtectionDeviceType>
        {
            ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20,
            ShortCircuitProtectionDeviceType.SystemProtector_3VA,
            ShortCircuitProtectionDeviceType.None,
            ShortCircuitProtectionDeviceType.TransformerProtection_3RV
        };

        private static readonly List<ShortCircuitProtectionDeviceType> m_Allowed_Types_For_AC1_AND_ThreePlusN_Pole = new List<ShortCircuitProtectionDeviceType>
        {
            ShortCircuitProtectionDeviceType.None
        };

        /// <summary>
        /// AC3 one-pole allows only None, while AC1 one-pole also allows transformer protection.
        /// </summary>
        private static readonly List<ShortCircuitProtectionDeviceType> m_Allowed_Types_For_AC3_AND_One_Pole = new List<ShortCircuitProtectionDeviceType>
        {
            ShortCircuitProtectionDeviceType.None
        };

        /// <summary>
        /// Same as the AC1 three-pole table but without transformer protection.
        /// </summary>
        private static readonly List<ShortCircuitProtectionDeviceType> m_Allowed_Types_For_AC3_AND_Three_Pole = new List<ShortCircuitProtectionDeviceType>
        {
            ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20,
            ShortCircuitProtectionDeviceType.SystemProtector_3VA,
            ShortCircuitProtectionDeviceType.None
        };

        private static readonly List<ShortCircuitProtectionDeviceType> m_Allowed_Types_For_AC3_AND_ThreePlusN_Pole = new List<ShortCircuitProtectionDeviceType>
        {
            ShortCircuitProtectionDeviceType.None
        };

        /// <summary>
        /// Example: (TransformerProtection_3RV, AC1, Three) gives true, but the same type with
        /// AC3_Motors gives false because the AC3 three-pole table lacks it.
        /// </summary>
        public static bool IsTypeOfProtectionAllowed(ShortCircuitProtectionDeviceType type, KindOfLoad load, Poles poles)
        {
            bool category = false;
            switch (load)
            {
                case KindOfLoad.AC1:
                    category = IsTypeOfProtectionAllowed_For_AC1(type, poles);
                    break;
                case KindOfLoad.AC3_Motors:
                    category = IsTypeOfProtectionAllowed_For_AC3(type, poles);
                    break;
            }

            return category;
        }

        public static ShortCircuitProtectionDeviceType GetDefaultShortCircuitProtectionType(KindOfLoad load, Poles poles)
        {
            // Left at the enum's default when the load kind is neither AC1 nor AC3_Motors.
            ShortCircuitProtectionDeviceType type = default;
            switch (load)
            {
                case KindOfLoad.AC1:
                    type = GetDefaultShortCircuitProtectionType_For_AC1(poles);
                    break;
                case KindOfLoad.AC3_Motors:
                    type = GetDefaultShortCircuitProtectionType_For_AC3(poles);
                    break;
            }

            return type;
        }

        /// <summary>
        /// Returns a new empty list when either argument is null or the load kind is not covered.
        /// Otherwise the caller receives the shared static table itself, not a copy, so adding to
        /// it would change later answers of every method here.
        /// </summary>
        public static List<ShortCircuitProtectionDeviceType> GetAvailableProtectionTypesList(KindOfLoad? load, Poles? poles)
        {
            var list = new List<ShortCircuitProtectionDeviceType>();

            if (load.HasValue && poles.HasValue)
            {
                // GetValueOrDefault is reached only after HasValue was checked, so it always
                // yields the caller's value.
                switch (load.GetValueOrDefault())
                {
                    case KindOfLoad.AC1:
                        list = GetAvailableProtectionTypesList_For_AC1(poles);
                        break;
                    case KindOfLoad.AC3_Motors:
                        list = GetAvailableProtectionTypesList_For_AC3(poles);
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// An unrecognised pole value leaves the result false.
        /// </summary>
        private static bool IsTypeOfProtectionAllowed_For_AC1(ShortCircuitProtectionDeviceType type, Poles poles)
        {
            bool allowed = false;

            switch (poles)
            {
                case Poles.One:
                    allowed = m_Allowed_Types_For_AC1_AND_One_Pole.Contains(type);
                    break;
                case Poles.Three:
                    allowed = m_Allowed_Types_For_AC1_AND_Three_Pole.Contains(type);
                    break;
                case Poles.ThreePlusNeutral:
                    allowed = m_Allowed_Types_For_AC1_AND_ThreePlusN_Pole.Contains(type);
                    break;
                default:
                    DebugAssertPole();
                    break;
            }

            return allowed;
        }

        private static bool IsTypeOfProtectionAllowed_For_AC3(ShortCircuitProtectionDeviceType type, Poles poles)
        {
            bool allowed = false;

            switch (poles)
            {
                case Poles.One:
                    allowed = m_Allowed_Types_For_AC3_AND_One_Pole.Contains(type);
                    break;
                case Poles.Three:
                    allowed = m_Allowed_Types_For_AC3_AND_Three_Pole.Contains(type);
                    break;
                case Poles.ThreePlusNeutral:
                    allowed = m_Allowed_Types_For_AC3_AND_ThreePlusN_Pole.Contains(type);
                    break;
                default:
                    DebugAssertPole();
                    break;
            }

            return allowed;
        }

        /// <summary>
        /// Three poles default to SystemProtector_3VA, and all other pole values default to None.
        /// Each of these defaults is in the matching AC3 allowed table.
        /// </summary>
        private static ShortCircuitProtectionDeviceType GetDefaultShortCircuitProtectionType_For_AC3(Poles poles)
        {
            var type = ShortCircuitProtectionDeviceType.None;

            switch (poles)
            {
                case Poles.One:
                    type = ShortCircuitProtectionDeviceType.None;
                    break;
                case Poles.Three:
                    type = ShortCircuitProtectionDeviceType.SystemProtector_3VA;
                    break;
                case Poles.ThreePlusNeutral:
                    type = ShortCircuitProtectionDeviceType.None;
                    break;
                default:
                    DebugAssertPole();
                    break;
            }

            return type;
        }

        /// <summary>
        /// Gives the same mapping as the AC3 version. SystemProtector_3VA is also in the AC1
        /// three-pole table, so the default passes IsTypeOfProtectionAllowed.
        /// </summary>
        private static ShortCircuitProtectionDeviceType GetDefaultShortCircuitProtectionType_For_AC1(Poles poles)
        {
            var type = ShortCircuitProtectionDeviceType.None;

            switch (poles)
            {
                case Poles.One:
                    type = ShortCircuitProtectionDeviceType.None;
                    break;
                case Poles.Three:
                    type = ShortCircuitProtectionDeviceType.SystemProtector_3VA;
                    break;
                case Poles.ThreePlusNeutral:
                    type = ShortCircuitProtectionDeviceType.None;
                    break;
                default:
                    DebugAssertPole();
                    break;
            }

            return type;
        }

        /// <summary>
        /// The poles value is nullable here, but the public caller passes it only after checking
        /// HasValue. An unrecognised value keeps the new empty list.
        /// </summary>
        private static List<ShortCircuitProtectionDeviceType> GetAvailableProtectionTypesList_For_AC1(Poles? poles)
        {
            var list = new List<ShortCircuitProtectionDeviceType>();

            switch (poles)
            {
                case Poles.One:
                    // Assigns the static table itself rather than copying its entries.
                    list = m_Allowed_Types_For_AC1_AND_One_Pole;
                    break;
                case Poles.Three:
                    list = m_Allowed_Types_For_AC1_AND_Three_Pole;
                    break;
                case Poles.ThreePlusNeutral:
                    list = m_Allowed_Types_For_AC1_AND_ThreePlusN_Pole;
                    break;
                default:
                    DebugAssertPole();
                    break;
            }

            return list;
        }

        private static List<ShortCircuitProtectionDeviceType> GetAvailableProtectionTypesList_For_AC3(Poles? poles)
        {
            // This starting list is returned only when no pole case matches; every matched case
            // replaces it with a shared table.
            var list = new List<ShortCircuitProtectionDeviceType>();

            switch (poles)
            {
                case Poles.One:
                    list = m_Allowed_Types_For_AC3_AND_One_Pole;
                    break;
                case Poles.Three:
                    list = m_Allowed_Types_For_AC3_AND_Three_Pole;
                    break;
                case Poles.ThreePlusNeutral:
                    list = m_Allowed_Types_For_AC3_AND_ThreePlusN_Pole;
                    break;
                default:
                    DebugAssertPole();
                    break;
            }

            return list;
        }

        private static void DebugAssertPole()
        {
        }
    }
}
