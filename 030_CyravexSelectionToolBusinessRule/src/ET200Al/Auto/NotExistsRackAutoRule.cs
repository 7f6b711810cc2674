/*
 * Creates the racks an ET200_AL device is missing, so that a device with fewer than two racks gets
 * the central and extension types it lacks. OnDeviceSelected compares the unplugged rack count
 * with MustRackCount and records the graph, the device and the list of rack types to create. Then
 * passes that list to Helper.CreateRacksAndSlots on the global solution graph and replaces the
 * device subgraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.GraphProperties.Rack;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Al;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    /// <summary>
    /// Automatically creates the missing racks.
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Number of racks a device must have; its difference from the existing count drives the
        /// switch below.
        /// </summary>
        public const int MustRackCount = 2;

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
                return;

            Device device = GetDevice(deviceGraph);
            if (null == device)
                return;

            List<Rack> existingRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // Depending on the difference between the existing Racks and the required ones (2), this will ...
            switch (MustRackCount - existingRacks.Count)
            {
                // ... create the one missing rack, whose type depends on the existing one
                case 1:
                    // With one rack present, its type decides the missing one: Central yields
                    // Extension, and Extension yields Central.
                    Rack existingRack = existingRacks.First();
                    switch (existingRack.RackType)
                    {
                        case RackType.Central:
                            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, new List<string>() { RackType.Extension } },this));
                            break;
                        case RackType.Extension:
                            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, new List<string>() { RackType.Central } }, this));
                            break;
                        // A type other than Central or Extension throws a RuleException rather
                        // than recording a constraint.
                        default:
                            throw new RuleException(this, $"The existing rack has an unknown or non-existent type (Type='{existingRack.RackType}'). " +
                                                          $"For this reason, the required type can not be determined.");
                    }
                    break;

                // ... create both racks
                case 2:
                    // With no racks present, both types are requested in one constraint; a
                    // difference of zero or less, meaning two or more racks, matches no case and
                    // adds nothing.
                    WhenResults.Add(new RuleConstraint(new object[] {deviceGraph, device, new List<string> {RackType.Central, RackType.Extension}}, this));
                    break;
            }
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (object[] parameters in GetWhenResultObjects<object[]>())
            {
                if (parameters.Length == 3)
                {
                    ISolutionGraph deviceGraph = parameters[0] as ISolutionGraph;
                    Device device = parameters[1] as Device;
                    // The List<string> stored in OnDeviceSelected passes this cast; its order,
                    // Central before Extension when both are missing, is handed as is to
                    // CreateRacksAndSlots.
                    IEnumerable<string> missingRackTypes = parameters[2] as IEnumerable<string>;

                    if (null != deviceGraph && null != device && null != missingRackTypes)
                    {
                        Helper.CreateRacksAndSlots(solutionGraph, missingRackTypes, device);

                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }

            // Inserted even when no rack was created.
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices((d) => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
