using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Main switch of an infeed and its selection parameters.
    /// </summary>
    public interface IMainSwitch : INavigable
    {
        /// <summary>
        /// Switch type of the main switch.
        /// </summary>
        MainSwitchType SwitchTypeMain { get; }

        string DisplayName { get; }

        MainSwitchDeviceProperties SelectedMainSwitchDeviceProperties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the total current of all load feeders connected to the main switch
        /// is calculated automatically.
        /// </summary>
        bool CalculateFeedersTotalCurrentAutomatically { get; }

        /// <summary>
        /// Gets a value indicating whether the rated current of the main switch
        /// is calculated automatically.
        /// </summary>
        bool CalculateMainSwitchRatedCurrentAutomatically { get; }

        /// <summary>
        /// Sum of the currents of the load feeders on this main switch.
        /// </summary>
        ValueWithUnit FeedersTotalCurrent { get; }

        /// <summary>
        /// Rated current of the main switch.
        /// </summary>
        ValueWithUnit MainSwitchRatedCurrent { get; }

        /// <summary>
        /// Number of poles of the main switch.
        /// </summary>
        int NumberOfPoles { get; }

        /// <summary>
        /// 3LD switch type.
        /// </summary>
        SwitchType3LD SwitchType3LD { get; }

        /// <summary>
        /// 3LD operator color.
        /// </summary>
        Color3LD OperatorColor3LD { get; }

        /// <summary>
        /// 3VA trip unit.
        /// </summary>
        TripUnit3VA TripUnit3VA { get; }

        /// <summary>
        /// 3VA trip unit class.
        /// </summary>
        TripUnitClass3VA TripUnitClass3VA { get; }

        /// <summary>
        /// Breaking capacity; unlike most members, it is settable.
        /// </summary>
        ValueWithUnit BreakingCapacity { get; set; }
    }
}
