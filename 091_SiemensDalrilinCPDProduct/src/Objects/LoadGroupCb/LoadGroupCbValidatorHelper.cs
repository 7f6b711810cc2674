/*
 * Static checks for the IEC load group circuit breaker. They test whether its rated current and
 * connection type still fit the load group, and whether its breaking capacity reaches the infeed's
 * maximum short-circuit current. They also report whether the rated or total current needs
 * updating. The rated current rules differ depending on whether that current is calculated
 * automatically.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb
{
    internal static class LoadGroupCbValidatorHelper
    {
        public static bool LoadGroupCbNotValid(LoadGroupIecModel loadGroupCb)
        {
            // The || short-circuits, so the connection type is compared only after the rated
            // current check passed, and that check passes only when the protector is a
            // LoadGroupCbModel.
            return (IsLoadGroupCbRatedCurrentNotValid(loadGroupCb) ||
                    IsConnectionTypeChanged(loadGroupCb));
        }

        /// <summary>
        /// Raises the breaking capacity to Ik max when it is lower. For example, 25 kA against 36
        /// kA becomes 36 kA and returns true, while 50 kA returns false unchanged.
        /// </summary>
        public static bool IsBreakingCapacityChanged(ILoadGroupCb loadGroupCb, ValueWithUnit infeedSettingsIkMax)
        {
            if (loadGroupCb?.BreakingCapacity >= infeedSettingsIkMax)
            {
                return false;
            }
            if (loadGroupCb != null)
            {
                loadGroupCb.BreakingCapacity = infeedSettingsIkMax;
            }

            return true;
        }

        public static bool IsLoadGroupCbRatedCurrentChanged(ILoadGroupCb loadGroupCbModel, ValueWithUnit resultingCurrent)
        {
            // Automatic mode needs an exact match, while manual mode only needs enough capacity. A
            // manual 63 A against 50 A reports no change, but against 80 A it reports one.
            if (loadGroupCbModel.CalculateLoadGroupCbRatedCurrentAutomatically
                    ? loadGroupCbModel.LoadGroupCbRatedCurrent == resultingCurrent
                    : loadGroupCbModel.LoadGroupCbRatedCurrent >= resultingCurrent)
            {
                return false;
            }

            return true;
        }

        public static bool IsLoadGroupResultingCurrentChanged(ILoadGroupCb loadGroupCbModel, ValueWithUnit calculatedResultingCurrent)
        {
            // Manual mode never reports a change; automatic mode reports one whenever the stored
            // feeders total differs from the calculated value.
            if (!loadGroupCbModel.CalculateLoadGroupCbRatedCurrentAutomatically || loadGroupCbModel.FeedersTotalCurrent == calculatedResultingCurrent)
            {
                return false;
            }

            return true;
        }

        private static bool IsLoadGroupCbRatedCurrentNotValid(LoadGroupIecModel loadGroupIecModel)
        {
            if (loadGroupIecModel?.LoadGroupProtector is not LoadGroupCbModel loadGroupCbModel)
            {
                return true;
            }

            return IsLoadGroupCbRatedCurrentNotValidBase(
                    loadGroupCbModel.CalculateLoadGroupCbRatedCurrentAutomatically,
                    loadGroupCbModel.LoadGroupCbRatedCurrent,
                    LoadGroupHelper.GetLoadGroupSumCurrent(
                        loadGroupIecModel,
                        useSafetyMargin: false).As(Unit.Ampere)
            );
        }

        private static bool IsConnectionTypeChanged(LoadGroupIecModel loadGroupCb)
        {
            var connectionType3Rv = loadGroupCb.LoadGroupProtector.SelectedLoadGroupCbDeviceProperties.ConnectionType3Rv;
            return !(GetConnectionType(loadGroupCb.LoadGroupProtector.ConnectionType) == connectionType3Rv);
        }

        /// <summary>
        /// Screw terminals map to lug, spring-type to box, and any other value to None, which then
        /// only matches a device whose 3RV connection type is also None.
        /// </summary>
        private static ConnectionTypeMainCircuit3VA GetConnectionType(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.ScrewTerminal:
                    return ConnectionTypeMainCircuit3VA.LugTerminal;
                case ConnectionType.SpringTypeTerminal:
                    return ConnectionTypeMainCircuit3VA.BoxTerminal;
                default:
                    return ConnectionTypeMainCircuit3VA.None;
            }
        }

        private static bool IsLoadGroupCbRatedCurrentNotValidBase(
            bool calculateLoadGroupCbRatedCurrentAutomatically,
            ValueWithUnit ratedCurrent,
            ValueWithUnit calculatedResultingCurrent)
        {
            if (calculateLoadGroupCbRatedCurrentAutomatically)
            {
                // In automatic mode, a rated current that differs from the sum is invalid, as is a
                // sum that is null, zero or negative; manual mode is never invalid here.
                return ratedCurrent != calculatedResultingCurrent || (calculatedResultingCurrent?.AsDouble() > 0 != true);
            }

            return false;
        }
    }
}
