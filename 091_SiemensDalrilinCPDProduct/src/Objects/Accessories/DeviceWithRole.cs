/*
 * Pairs each graph device of a feeder with the feeder role it fills. It collects these pairs
 * across every role for either standard, and tests whether a pair is a contactor. The device
 * lookup needs the main circuit environment that matches the feeder's standard.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class DeviceWithRole
    {
        public IDevice Device { get; set; }
        public FeederRole Role { get; set; }

        public static bool IsContactor(DeviceWithRole deviceWithRole)
        {
            ArgumentValidator.AssertNotNull(() => deviceWithRole);

            // Main, line and delta contactor roles count as contactors.
            return deviceWithRole.Role == FeederRole.MainContactor ||
                   deviceWithRole.Role == FeederRole.MainContactor ||
                   deviceWithRole.Role == FeederRole.LineContactor ||
                   deviceWithRole.Role == FeederRole.DeltaContactor;
        }

        public static IReadOnlyList<DeviceWithRole> GetDevicesWithRoles(IFeederCommon feeder, IGraph graph,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec = null,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl = null)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            // At least one environment is required, though only the one matching the feeder's
            // standard is used.
            if (mainCircuitEnvironmentIec == null && mainCircuitEnvironmentUl == null)
            {
                throw new ArgumentException(
                    $"Either {nameof(mainCircuitEnvironmentIec)} or {nameof(mainCircuitEnvironmentUl)} should not be null.");
            }

            var result = new List<DeviceWithRole>();
            var loadFeederGroup = feeder.LoadFeederGroup;
            // Roles are visited in enum order, so the result is grouped by role in that order.
            foreach (var role in EnumUtility.GetValuesFromEnum<FeederRole>(ExcludeElementsOptions.None))
            {
                var devices = Enumerable.Empty<IDevice>();

                if (feeder.Standard == ElectricalStandard.IEC)
                {
                    // Devices come from the feeder group's first subgroup and are turned into
                    // writable devices. If the matching environment is null, the fallback yields
                    // nothing. Example: an IEC feeder passed only a UL environment gets an empty
                    // list.
                    devices = mainCircuitEnvironmentIec?.GetFeederDevices(loadFeederGroup.GetGroups().First(), role)
                        .Select(device => graph.GetWriter(device)) ?? Enumerable.Empty<IDevice>();
                }
                else if (feeder.Standard == ElectricalStandard.UL)
                {
                    devices = mainCircuitEnvironmentUl?.GetFeederDevices(loadFeederGroup.GetGroups().First(), role)
                        .Select(device => graph.GetWriter(device)) ?? Enumerable.Empty<IDevice>();
                }

                // A feeder whose standard is neither IEC nor UL adds nothing for any role.
                result.AddRange(devices.Select(device => new DeviceWithRole { Device = device, Role = role }));
            }

            return result;
        }
    }
}
