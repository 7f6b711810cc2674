/*
 * Keeps the Aim24V and Vsm24V containers of a DC link's 24 V device in step with the modules that
 * the data factory reports for the line module. On a line module config change, VSMs are
 * reconciled first and AIMs second, by the same count-based rule. Missing articles are added with
 * a 24 V DC network interface. Surplus articles are removed, unconnected ones first. An empty
 * target drops the whole container. The order number of all remaining articles is then set to that
 * of the first reported module. When the line module's base type is removed, both containers are
 * deleted outright.
 */
using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types.Extensions;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

[SuppressMessage("Major Bug", "S3240", Justification = "Handler caused by usecase! No methods depending on this class!")]
public sealed class CreateTst24VPortsForAimAndVsm(ILineModule24VForDcLinkDataFactory dataFactory)
    : IGraphChangeHandler<LineModuleBaseTypeRemoved>,
        IGraphChangeHandler<LineModuleConfigChanged>
{
    public void Handle(LineModuleConfigChanged graphChange)
    {
        // The 24 V device is located through the read-only group and then fetched again from the
        // graph by id, giving a writable device for the changes below.
        IReadOnlyDevice dcLink24vDevice = graphChange.LineModule.GetGroup().GetDevices().Single(x => x.IsDcLink24V());
        var dcLink24VDevice = graphChange.Graph.GetDevice(dcLink24vDevice.Id);

        HandleVsmChanges(graphChange, dcLink24VDevice);
        HandleAimChanges(graphChange, dcLink24VDevice);
    }

    #region HandleChanges

    /// <summary>
    /// Example: 1 existing article and 3 reported AIMs gives countDiff 2, so two articles are
    /// added. With 3 existing and 1 reported, two articles are removed. With 3 existing and 0
    /// reported, the container itself is removed.
    /// </summary>
    private void HandleAimChanges(LineModuleConfigChanged graphChange, IDevice dcLink24vDevice)
    {
        var aimContainer = dcLink24vDevice.GetContainers().SingleOrDefault(x => x.ContainerType == "Aim24V");
        var existingAimCount = aimContainer?.GetArticles().Count() ?? 0;
        var currentAims = dataFactory.GetActiveInterfaceModulesForDcLink(graphChange.LineModule.Id);
        var currentAimCount = currentAims.Count();

        if (existingAimCount == currentAimCount)
        {
            // When both counts are zero the container may be null. The order number is then null,
            // so UpdateArticleMlfbs returns before touching the container.
            UpdateArticleMlfbs(aimContainer!, currentAims.FirstOrDefault()?.OrderNumber);
            return;
        }

        var countDiff = Math.Abs(existingAimCount - currentAimCount);

        if (existingAimCount < currentAimCount)
        {
            // A container is created only when needed, and existing articles get the new order
            // number before the extra ones are added.
            aimContainer ??= dcLink24vDevice.CreateContainer("Aim24V");
            //create new ones
            UpdateArticleMlfbs(aimContainer, currentAims.First().OrderNumber);
            for (int i = 0; i < countDiff; i++)
            {
                var newMlfb = currentAims.First().OrderNumber;
                aimContainer.CreateForeignArticle(newMlfb)
                    .CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
            }

            return;
        }


        if (currentAimCount == 0)
        {
            dcLink24vDevice.Remove(new[] { aimContainer });
            return;
        }

        // ToArray collects the whole selection before any removal changes the container.
        IArticle[] removableArticles = GetRemovableArticles(aimContainer!.GetArticles().ToArray(), countDiff).ToArray();

        foreach (IArticle article in removableArticles)
        {
            aimContainer.Remove(new[] { article });
        }

        UpdateArticleMlfbs(aimContainer!, currentAims.FirstOrDefault()?.OrderNumber);
    }

    /// <summary>
    /// Applies the same add, remove and renumber rule as HandleAimChanges to the Vsm24V container,
    /// using the voltage sensing modules from the data factory.
    /// </summary>
    private void HandleVsmChanges(LineModuleConfigChanged graphChange, IDevice dcLink24vDevice)
    {
        var container = dcLink24vDevice.GetContainers().SingleOrDefault(x => x.ContainerType == "Vsm24V");
        var existingArticleCount = container?.GetArticles().Count() ?? 0;
        var currentVsms = dataFactory.GetVoltageSensingModulesForDcLink(graphChange.LineModule.Id);
        var currentVsmCount = currentVsms.Count();

        if (existingArticleCount == currentVsmCount)
        {
            UpdateArticleMlfbs(container!, currentVsms.FirstOrDefault()?.OrderNumber);
            return;
        }

        int countDiff = Math.Abs(existingArticleCount - currentVsmCount);

        if (existingArticleCount < currentVsmCount)
        {
            container ??= dcLink24vDevice.CreateContainer("Vsm24V");
            //create new ones

            UpdateArticleMlfbs(container, currentVsms.First().OrderNumber);
            for (int i = 0; i < countDiff; i++)
            {
                var newMlfb = currentVsms.First().OrderNumber;
                container.CreateForeignArticle(newMlfb)
                    .CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
            }

            return;
        }

        if (currentVsmCount == 0)
        {
            dcLink24vDevice.Remove(new[] { container });
            return;
        }

        IArticle[] removableArticles = GetRemovableArticles(container!.GetArticles().ToArray(), countDiff).ToArray();

        foreach (IArticle article in removableArticles)
        {
            container.Remove(new[] { article });
        }

        UpdateArticleMlfbs(container!, currentVsms.FirstOrDefault()?.OrderNumber);
    }

    #endregion

    public void Handle(LineModuleBaseTypeRemoved graphChange)
    {
        // Single throws unless exactly one device of the 24 V DC link type exists. SingleOrDefault
        // throws if a container type occurs more than once.
        var dcLinkDevice = graphChange.DcLink.GetDevices()
            .Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());
        var aimContainer = dcLinkDevice.GetContainers().SingleOrDefault(x => x.ContainerType == "Aim24V");
        var vsmContainer = dcLinkDevice.GetContainers().SingleOrDefault(x => x.ContainerType == "Vsm24V");
        if (aimContainer is not null)
        {
            dcLinkDevice.Remove(new[] { aimContainer });
        }

        if (vsmContainer is not null)
        {
            dcLinkDevice.Remove(new[] { vsmContainer });
        }
    }

    /// <summary>
    /// Lazily picks up to countDiff articles, taking from the end of the unconnected list first and
    /// from the end of the connected list only when the unconnected ones run out. If countDiff
    /// exceeds the number of articles, fewer are yielded. Example: articles A and B are connected,
    /// C is not, and countDiff is 2, so C is yielded and then B.
    /// </summary>
    private static IEnumerable<IArticle> GetRemovableArticles(IArticle[] oldArticles, int countDiff)
    {
        var notConnected = oldArticles.Where(x => !IsArticleConnected(x)).ToList();
        var connected = oldArticles.Except(notConnected).ToList();
        for (int i = 0; i < countDiff; i++)
        {
            if (notConnected.Count > 0)
            {
                IArticle article = notConnected[^1];
                notConnected.Remove(article);
                yield return article;
            }
            else if (connected.Count > 0)
            {
                IArticle article = connected[^1];
                connected.Remove(article);
                yield return article;
            }
        }
    }

    /// <summary>
    /// A null or empty order number leaves every article unchanged. Otherwise each article whose
    /// Mlfb differs is overwritten.
    /// </summary>
    private static void UpdateArticleMlfbs(IArticleContainer container, string newMlfb)
    {
        if (string.IsNullOrEmpty(newMlfb))
        {
            return;
        }

        foreach (var article in container.GetArticles().ToArray())
        {
            if (article.Mlfb != newMlfb)
            {
                article.Mlfb = newMlfb;
            }
        }
    }

    /// <summary>
    /// An article counts as connected when it appears among the connected articles of any network
    /// it is attached to.
    /// </summary>
    private static bool IsArticleConnected(IArticle article)
    {
        return article.GetConnectedNetworks(false).SelectMany(x => x.GetConnectedArticles())
            .Any(x => x.Id == article.Id);
    }
}
