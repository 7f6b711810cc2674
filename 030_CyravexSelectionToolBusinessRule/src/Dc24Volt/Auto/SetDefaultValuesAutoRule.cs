/*
 * Gives power supply devices default Dc24Volt settings where they are missing: a concurrency
 * factor of 100, a load current reserve of 0 and automatic redundancy off. When waits for
 * CreateDc24VoltNetworkInterfaceAutoRule and iterates devices of the power supply types.
 * OnDeviceSelected fills in the blanks, and Then runs the base step and marks the rule done.
 */
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    /// <summary>
    /// Setzt die voreingestellten Werte des Power-Supplies für Gleichzeitigkeitsfaktor, Laststromreserve und automatische Redundanz.
    /// </summary>
    public class SetDefaultValuesAutoRule : BaseDeviceAutoRule
    {
        #region Methods

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var deviceIsChanged = false;
            // These are invariant-culture strings, so the stored values are "100", "0" and "False"
            // whatever the current culture is.
            var concurrencyFactorValueString = 100.ToString(CultureInfo.InvariantCulture);
            var loadCurrentReserveValueString = 0.ToString(CultureInfo.InvariantCulture);
            var hasAutoRedundancyValueString = false.ToString(CultureInfo.InvariantCulture);

            // A property counts as missing when it is null, whitespace or not a string at all,
            // since the as cast yields null for any other type. Existing string values are kept.
            if (string.IsNullOrWhiteSpace(device["Dc24VoltConcurrencyFactor"] as string))
            {
                device["Dc24VoltConcurrencyFactor"] = concurrencyFactorValueString;
                deviceIsChanged = true;
            }

            if (string.IsNullOrWhiteSpace(device["LoadCurrentReserve"] as string))
            {
                device["LoadCurrentReserve"] = loadCurrentReserveValueString;
                deviceIsChanged = true;
            }

            if (string.IsNullOrWhiteSpace(device["HasAutoRedundancy"] as string))
            {
                device["HasAutoRedundancy"] = hasAutoRedundancyValueString;
                deviceIsChanged = true;
            }

            // The subgraph is replaced only when at least one of the three defaults was written,
            // so devices that already have all three values are left as they are.
            if (deviceIsChanged)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            MarkAsDone<SetDefaultValuesAutoRule>();
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            var deviceTypes = DeviceTypes.PowerSupplies.GetAll();

            if (base.When())
            {
                IterateDevices(d => deviceTypes.Contains(d.DeviceTypeId));
            }

            return true;
        }

        #endregion
    }
}
