/*
 * Keeps a device's FailsafeType property consistent with its Failsafe flag on S7_300 devices, as
 * an automatic rule that changes data instead of reporting violations. OnDeviceSelected only
 * records what should happen: for each device that already has a non-empty FailsafeType, it queues
 * a three-element array of graph, device and target type. Then consumes those arrays later and
 * performs the changes, so nothing is modified while devices are still being examined.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto
{
    /// <summary>
    /// Business: AdaptFailsafeTypeAutoRule
    /// </summary>
    [Description("Adapts the Failsafe type for Failsafe devices such that it's consistent with the chosen modules.")]
    public class AdaptFailsafeTypeAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Represents the empty failsafe type.
        /// </summary>
        private const string EmptyType = "EmptyType";

        /// <summary>
        /// Represents the sil2 failsafe type.
        /// </summary>
        private const string Sil2 = "Sil2";

        /// <summary>
        /// Initializes a new instance of the <see cref="AdaptFailsafeTypeAutoRule" /> class.
        /// </summary>
        public AdaptFailsafeTypeAutoRule()
        {
            RuleType = "Auto";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var failsafe = device["Failsafe"];

            // Maybe this is even impossible.
            if (failsafe == null)
            {
                return;
            }

            // A device without a FailsafeType is left alone, so a truthy Failsafe never creates
            // the property; the property is only overwritten or removed.
            if (!string.IsNullOrEmpty(device["FailsafeType"] as string))
            {
                // The target is Sil2 when Failsafe is truthy, otherwise EmptyType, which Then
                // turns into removing the property.
                WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, failsafe.IsTruthy() ? Sil2 : EmptyType }, this));
            }
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            foreach (var obj in GetWhenResultObjects<object[]>())
            {
                // Only arrays shaped as OnDeviceSelected queues them are processed; anything else
                // in the when results is skipped.
                if (obj.Length != 3)
                {
                    continue;
                }

                var graph = obj[0] as ISolutionGraph;
                var device = obj[1] as Device;
                var failsafeType = (string)obj[2];

                if (graph == null || device == null || string.IsNullOrEmpty(failsafeType))
                {
                    continue;
                }

                // Any target string other than the two constants falls through without a change.
                switch (failsafeType)
                {
                    case EmptyType:
                        device.RemoveProperty("FailsafeType");
                        break;
                    case Sil2:
                        device["FailsafeType"] = Sil2;
                        break;
                }
            }

            // The passed fact is inserted even when no array was processed.
            FactLocator.Insert(new RulePassedFact<AdaptFailsafeTypeAutoRule>(), this);
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
                return false;

            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
