using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model;
using System;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter.ValueObjects
{
    /// <summary>
    /// Carries the pending slot changes for one device between When and Then of the slot extension
    /// rule.
    /// </summary>
    internal class ExtendsRacksObject
    {
        public ExtendsRacksObject([NotNull] Device device, [NotNull] ISolutionGraph deviceGraph)
        {
            // Both arguments are required; a null throws here instead of failing later in Then.
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(deviceGraph);

            Device = device;
            DeviceGraph = deviceGraph;
        }

        //Key is a rack; Value is slot amount need adjust on this rack.
        //Positive value is need to add, negative mean's that we need remove.
        public Dictionary<Rack, int> ModifySlots { get; } = new Dictionary<Rack, int>();

        public Device Device { get; }
        
        public ISolutionGraph DeviceGraph { get; }
    }
}
