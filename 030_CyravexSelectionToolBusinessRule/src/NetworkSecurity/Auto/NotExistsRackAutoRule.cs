/*
 * Gives each selected network security device without a rack a copy of a rack that an association
 * recorded in the current change tracking transaction links to it. OnDeviceSelected queues
 * rackless device graphs as When results and inserts a passed fact for the others; Then builds
 * each copy, attaches it and replaces the device subgraph. Then inserts the passed fact
 * SetRackInfoAutoRule waits for, even when no source rack was found.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.ComponentModel;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Transaction;

namespace Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    public NotExistsRackAutoRule()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// Returns the first resolved rack that some recorded edge links from this device as source to
    /// that rack as target, or null when none matches; the as casts make edges with other end types
    /// simply not match.
    /// </summary>
    private Rack GetRackToCopy(Device device)
    {
        List<Rack> racks = FactLocator.Resolve<Rack>(this).ToList();

        IEnumerable<IEnumerable<object>> records =
            ((ChangeTrackingManager<TransactionContext, IEnumerable<object>>)FactLocator
                .ResolveGlobal<IChangeTrackingService>().Manager).Transaction.RecordingStrategy.RecordedObjects;
        var edges = records.Where(IsEdge).Select(r => r.First() as IdentifiableAssociation).ToList();

        Rack sourceRack = racks.FirstOrDefault(rack =>
            edges.Any(e =>
                e.Source as Device == device && e.Target as Rack == rack));

        return sourceRack;
    }

    /// <summary>
    /// A record counts as an edge only when it holds exactly two objects and the first is an
    /// IdentifiableAssociation; a one- or three-item record is skipped.
    /// </summary>
    private static bool IsEdge(IEnumerable<object> record)
    {
        List<object> list = record.ToList();
        if (list.Count != 2)
        {
            return false;
        }

        return list[0] is IdentifiableAssociation;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);
        bool racksExist = deviceGraph.GetRacks(device).ToList().Any();
        if (!racksExist)
        {
            WhenResults.Add(new RuleConstraint
            {
                Object = deviceGraph,
                Rule = this
            });
            return;
        }

        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    public override void Then()
    {
        base.Then();

        foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            Device device = GetDevice(deviceGraph);

            Rack sourceRack = GetRackToCopy(device);
            if (null == sourceRack)
            {
                continue;
            }

            Rack rack = SolutionFactory.CreateRack(sourceRack.Mlfb);

            // copy all source rack properties except for 'Id'
            var properties = sourceRack.GetPropertyDictionary().Where(n => n.Key != "Id");
            foreach (KeyValuePair<string, object> n in properties)
            {
                rack.AddProperty(n.Key, n.Value);
            }

            // The copy is ordered once, follows the device's order flag, and keeps the source rack
            // type and name on top of the copied properties.
            rack.ProposedOrderQuantity = 1;
            rack.RackType = sourceRack.RackType;
            rack.IsOrder = device.IsOrder;
            rack.Name = sourceRack.Name;

            device.Add(rack, SolutionGraph);

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }

        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "NetworkSecurity" == d.DeviceTypeId);
    }
}
