/*
 * Shared state of a main switch: the selected device data, current and breaking-capacity values
 * with units, 3LD and 3VA options, and an accessor that links the switch to a group or device for
 * naming and navigation. The virtual properties are the ones the IEC and UL models override with
 * their own defaults.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class MainSwitchModel : IMainSwitch
    {
        public virtual MainSwitchType SwitchTypeMain { get; set; }
        /// <summary>
        /// Null when no accessor is set.
        /// </summary>
        public string DisplayName => Accessor?.GetName();
        public MainSwitchDeviceProperties SelectedMainSwitchDeviceProperties { get; set; }
        public bool CalculateFeedersTotalCurrentAutomatically { get; set; } = true;
        public bool CalculateMainSwitchRatedCurrentAutomatically { get; set; } = true;
        public ValueWithUnit FeedersTotalCurrent { get; set; }= ValueWithUnit.Create(0, Unit.Ampere);
        public ValueWithUnit MainSwitchRatedCurrent { get; set; } = ValueWithUnit.Create(0, Unit.Ampere);
        public int NumberOfPoles { get; set; } = 3;
        public ValueWithUnit BreakingCapacity { get; set; } = ValueWithUnit.Create(0, Unit.KiloAmpere);
        public virtual SwitchType3LD SwitchType3LD { get; set; } = SwitchType3LD.FloorMountingDoorCoupling;
        public virtual Color3LD OperatorColor3LD { get; set; }= Color3LD.Black;
        public TripUnitClass3VA TripUnitClass3VA { get; set; } = TripUnitClass3VA.Thermal;
        public TripUnit3VA TripUnit3VA { get; set; } = TripUnit3VA.TM210;
        public IReadOnlyAccessor Accessor { get; set; }
        public void NavigateTo(INavigationService navigationService)
        {
            // The group check runs first, so an accessor that is both a group and a device
            // navigates as a group; any other accessor, a null accessor or a null service does
            // nothing.
            if (Accessor is IReadOnlyGroup group)
            {
                navigationService?.Navigate(group);
            }
            else if (Accessor is IReadOnlyDevice device)
            {
                navigationService?.Navigate(device);
            }
        }
    }
}
