/*
 * Value object that carries either a set of UPS modules or a set of extension racks, together with
 * the device and device graph they belong to. Each constructor fills only its own collection, so
 * the other collection property stays null and a reader must check which one was set.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;


namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.ValueObjects
{
    /// <summary>
    /// Value object for UpsModules and WrongRackRule
    /// </summary>
    internal class UpsExtensionRackObject
    {
        public UpsExtensionRackObject(IEnumerable<Module> upsModules, Device device, ISolutionGraph deviceGraph)
        {
            this.UpsModules = upsModules;
            this.Device = device;
            this.DeviceGraph = deviceGraph;
        }

        public UpsExtensionRackObject(IEnumerable<Cyravex.Business.SelectionTool.Model.Rack> extensionRacks, Device device, ISolutionGraph deviceGraph)
        {
            this.ExtensionRacks = extensionRacks;
            this.Device = device;
            this.DeviceGraph = deviceGraph;
        }

        public Device Device { get; }
        public ISolutionGraph DeviceGraph { get; }
        public IEnumerable<Cyravex.Business.SelectionTool.Model.Rack> ExtensionRacks { get; }
        public IEnumerable<Module> UpsModules { get; }
    }
}
