/*
 * Flags IO-Link masters that hold more slaves than their MaxReaderCount allows when at least one
 * slave is an IoLinkReaderV1.1 reader. When works from change tracking: changed modules in that
 * reader group lead to their parent devices' IoLinkDevice connections, and otherwise changed
 * IoLinkDevice connections are used directly. The source article of each connection, if it is in
 * the IoLinkMaster group, is stored as a RuleConstraint in WhenResults. Then reads those master
 * sequences back and counts each master's slaves.
 */
using Cyravex.ComponentModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public class MaxIoLinkReaderV1X1Rule : BaseDeviceRule
{
    public MaxIoLinkReaderV1X1Rule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// Both services are resolved from FactLocator on every access rather than cached.
    /// </summary>
    protected IChangeTrackingService ChangeTrackingService => FactLocator.ResolveGlobal<IChangeTrackingService>();
    protected IGroupService GroupService => FactLocator.ResolveGlobal<IGroupService>();

    private bool IsV1X1Reader(Article article)
    {
        return GroupService.IsMemberOfGroup(article.Mlfb, "IoLinkReaderV1.1");
    }

    public override void Then()
    {
        base.Then();

        var attachedArticles = GetWhenResultObjects<IEnumerable<Article>>().SelectMany(article => article).ToList();
        if(!attachedArticles.Any()){
            return;
        }
        
        foreach (var article in attachedArticles)
        {
            var articleMaxReaderCount = ProductService.GetArticlePropertyValue(article.Mlfb, "MaxReaderCount");
            // A master without a MaxReaderCount property has no limit and is skipped.
            if (articleMaxReaderCount.IsNull)
            {
                continue;
            }
            var ioLinkSlaves = IoLinkCommandAndRuleHelper.GetIoLinkSlaves(SolutionGraph, article).ToList();
            // Example: MaxReaderCount 2 and three slaves, one of them a V1.1 reader, gives a
            // violation; three slaves with no V1.1 reader give none, and no conformity is recorded
            // either way.
            if (ioLinkSlaves.Count > articleMaxReaderCount.AsInt())
            {
                if (ioLinkSlaves.Any(IsV1X1Reader))
                {
                    RuleConstraintViolation violation = new RuleConstraintViolation()
                    {
                        Object = article,
                        Rule = this,
                        InvolvedObjects = new object[] { article }
                    };
                    ConstraintViolations.Add(violation);
                }
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        var changedConnections = new List<Cyravex.Business.SelectionTool.Model.Connection>();
        
        //Wenn ein IoLinkReader hinzugefügt wird,
        var addedIoLinkReaders = RuleHelper.GetChangedObjects<Module>(ChangeTrackingService).Where(article => GroupService.IsMemberOfGroup(article.Mlfb, "IoLinkReaderV1.1")).ToList();
        if (!addedIoLinkReaders.Any())
        {
            //finde die hinzugefügten Verbindungen
            var addedConnections = RuleHelper.GetChangedConnections(ChangeTrackingService, "IoLinkDevice").ToList();
            if (!addedConnections.Any())
            {
                return false;
            }
            // Connections are only collected here when no reader changed; when readers did change,
            // the changed connections are ignored and the readers' devices supply the connections
            // below.
            changedConnections.AddRange(addedConnections.Distinct());
        }
        //Alle Verbindungen von Geräten von diesen Modulen mit dem typ "IoLinkDevice"
        var allIoLinkSlaveConnections = addedIoLinkReaders.Select(article => SolutionGraph.GetParent<Device>(article)).Where(device => device != null).Distinct().SelectMany(device => SolutionGraph.GetConnections(device).Where(connection => connection.ConnectionType == "IoLinkDevice")).Distinct();
        // With no changed readers this adds nothing, since the query starts from the empty reader
        // list.
        changedConnections.AddRange(allIoLinkSlaveConnections);
        

        //Finde alle IoLinkMaster zu der bzw. den Verbindungen vom bzw. den eben hinzugefügten IoLinkReadern
        var masters = changedConnections.Select(connection => connection.Source as Article).Where(item => item != null).Distinct().Where(article => GroupService.IsMemberOfGroup(article.Mlfb, "IoLinkMaster"));
        //Wenn sie mehr Kinder haben als max_Reader_count (Wenn das überhaupt definiert ist), gib einen Fehler aus
        
        WhenResults.Add(new RuleConstraint(masters, this));
        // True is returned even when no connection source is an IoLinkMaster; an empty master set
        // leaves Then nothing to check.
        return true;
    }
}
