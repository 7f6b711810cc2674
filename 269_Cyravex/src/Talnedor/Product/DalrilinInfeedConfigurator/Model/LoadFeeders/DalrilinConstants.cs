/*
 * Slot and property names for starter solution, contactor and motor starter protector accessories,
 * plus MLFB prefixes for four kinds of starter.
 */
namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
internal static class DalrilinConstants
{
    public struct StarterSolution
    {
        /// <summary>
        /// Unlike MotorStarterProtector.LeftAccessorySlotName and RightAccessorySlotName, these
        /// values carry a MotorStarterProtector- prefix before the same suffix.
        /// </summary>
        public const string MotorStarterProtectorLeftAccessorySlotName = "MotorStarterProtector-3";

        public const string MotorStarterProtectorRightAccessorySlotName = "MotorStarterProtector-4";

        /// <summary>
        /// Same values as Contactor.LeftAccessorySlotName and RightAccessorySlotName, so changing
        /// one pair without the other makes them differ.
        /// </summary>
        public const string ContactorLeftAccessorySlotName = "3RT2_2";

        public const string ContactorRightAccessorySlotName = "3RT2_3";

        public const string MainModulePropertyName = "MainModule";

        public const string SlotPropertyName = "Slot";

        public struct MlfbPrefix
        {
            public const string DirectStarter = "3RA21";

            public const string ReversingStarter = "3RA22";

            public const string ReversingComboStarter = "3RA23";

            public const string StarDeltaComboStarter = "3RA24";
        }
    }

    public struct Contactor
    {
        public const string LeftAccessorySlotName = "3RT2_2";

        public const string RightAccessorySlotName = "3RT2_3";

        public const string SlotPropertyName = "Slot";
    }

    public struct MotorStarterProtector
    {
        /// <summary>
        /// Bare slot names; the starter solution uses the same values behind a
        /// MotorStarterProtector- prefix.
        /// </summary>
        public const string LeftAccessorySlotName = "3";

        public const string RightAccessorySlotName = "4";

        public const string SlotPropertyName = "Slot";
    }
}
