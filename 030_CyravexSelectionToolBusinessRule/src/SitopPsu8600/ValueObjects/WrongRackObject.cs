/*
 * Read-only value object that ties a rack to its device and to the device graph it was found in.
 * The constructor rejects a null argument with ArgumentNullException, checking rack, device and
 * graph in that order, so none of the three properties is null once an instance exists.
 */
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model;


namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.ValueObjects
{
    internal class WrongRackObject
    {
        public WrongRackObject([NotNull] Rack rack, [NotNull] Device device, [NotNull] ISolutionGraph deviceGraph)
        {
            #region Check params

#pragma warning disable CS8604 // possible null reference argument
            // ReSharper disable once MergeConditionalExpression
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            _ = rack ?? throw new System.ArgumentNullException(nameof(rack));
            _ = device ?? throw new System.ArgumentNullException(nameof(device));
            _ = deviceGraph ?? throw new System.ArgumentNullException(nameof(deviceGraph));
#pragma warning restore CS8604
            #endregion

            this.Rack = rack;
            this.Device = device;
            this.DeviceGraph = deviceGraph;
        }

        public Device Device { get; }
        public ISolutionGraph DeviceGraph { get; }
        public Rack Rack { get; }
    }
}
