/*
 * Builds the option lists for the network management and diagnostics configurator. It asks the
 * product service for the articles of device type "NetworkManagementAndDiagnostics" and reads
 * their properties. Every list method except GetNetworkOptions starts from
 * GetAllNetworkManagementAndDiagnosticsArticles, so each call queries the product service again.
 * The LINQ steps run when the caller enumerates the result. The constructor fills the base class
 * service properties that these methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

public class ServiceWrapper : ServiceWrapperBase
{
    public ServiceWrapper(IProductService productService, ITextAppComponent textAppComponent, ISolutionGraph graph, IDeviceFactoryService deviceFactoryService, ILocaleAppComponent localeAppComponent, IPopupService popupService)
    {
        ProductService = productService;
        TextAppComponent = textAppComponent;
        GlobalSolutionGraph = graph;
        DeviceFactoryService = deviceFactoryService;
        LocaleAppComponent = localeAppComponent;
        PopupService = popupService;
    }

    public IEnumerable<string> GetAllNetworkManagementAndDiagnosticsArticles()
    {
        return ProductService.GetArticlesForDeviceType("NetworkManagementAndDiagnostics");
    }


    /// <summary>
    /// Collects the distinct display values of SoftwareDeliveryType and skips articles with no
    /// value. OrderBy on a bool sorts false before true, so "DVD" moves last while the rest keep
    /// their first-seen order, because OrderBy is stable. For example, DVD, Download becomes
    /// Download, DVD.
    /// </summary>
    public IEnumerable<string> GetDeliveryTypes()
    {

        var deliveryTypeWithUnits = GetAllNetworkManagementAndDiagnosticsArticles()
            .Select(item => ProductService.GetArticlePropertyValue(item, "SoftwareDeliveryType"))
            .Where(item => !item.IsNull);

        var dtWithStrings = deliveryTypeWithUnits.Select(item =>
            item.AsDisplayValue());

        return dtWithStrings
            .Distinct()
            .OrderBy(item => item == "DVD");
    }

    /// <summary>
    /// Membership is decided by the product service's article group "WithEvaluation". The result
    /// keeps the product service's order.
    /// </summary>
    public IEnumerable<string> GetNetworksDiagnosticsMlfbsWithEvaluation()
    {
        return GetAllNetworkManagementAndDiagnosticsArticles().Where(mlfb => ProductService.IsMemberOfArticleGroup(mlfb, "WithEvaluation"));
    }

    public IEnumerable<string> GetNetworksDiagnosticsMlfbsWithoutEvaluation()
    {
        return GetAllNetworkManagementAndDiagnosticsArticles().Where(mlfb => ProductService.IsMemberOfArticleGroup(mlfb, "WithoutEvaluation"));
    }

    /// <summary>
    /// Returns distinct SoftwareNodes display strings in the order the articles come back. They are
    /// not sorted numerically here.
    /// </summary>
    public IEnumerable<string> GetNodeCounts()
    {
        return GetAllNetworkManagementAndDiagnosticsArticles().Select(item => ProductService.GetArticlePropertyValue(item, "SoftwareNodes"))
            .Where(item => !item.IsNull)
            .Select(item => item.AsDisplayValue())
            .Distinct();
    }

    /// <summary>
    /// Keeps only articles whose SoftwareVersion display value is "Update", pairing each with its
    /// SoftwareNodes value read as an int. Distinct on the input stops a repeated article from
    /// appearing twice.
    /// </summary>
    public IEnumerable<string> GetSoftwareUpdateArticleNumber()
    {
        var articles = GetAllNetworkManagementAndDiagnosticsArticles().Distinct();
        var updatArticles = new List<Tuple<string, int>>();
        foreach (var mlfb in articles)
        {
            var m = ProductService.GetArticlePropertyValue(mlfb, "SoftwareVersion");
            if (m.AsDisplayValue() != "Update")
            {
                continue;
            }

            var nodeCount = ProductService.GetArticlePropertyValue(mlfb, "SoftwareNodes");
            updatArticles.Add(new Tuple<string, int>(mlfb, nodeCount.AsInt()));
        }

        // Sorts ascending by node count. For example, updates with 250 and 50 nodes return the
        // 50-node article first.
        return updatArticles.OrderBy(update => update.Item2)
            .Select(update => update.Item1);
    }

    /// <summary>
    /// Maps each distinct SoftwareVersion display value through ConstantLists.VersionTypes and
    /// drops values that have no entry. The remaining entries are ordered by their Sorting field
    /// and returned as TextIds, so display order comes from that table, not from the articles.
    /// </summary>
    public IEnumerable<string> GetSoftwareVersions()
    {
        var softwareVersionIds = GetAllNetworkManagementAndDiagnosticsArticles()
            .Select(item => ProductService.GetArticlePropertyValue(item, "SoftwareVersion"))
            .Where(item => !item.IsNull)
            .Select(item => item.AsDisplayValue())
            .Distinct()
            .Where(v => ConstantLists.VersionTypes.ContainsKey(v))
            .Select(v => ConstantLists.VersionTypes[ v ]);

        return softwareVersionIds.OrderBy(v => v.Sorting)
                                         .Select(v => v.TextId);
    }

    /// <summary>
    /// A fixed two-entry list that is not read from product data.
    /// </summary>
    public IEnumerable<string> GetNetworkOptions()
    {
        yield return "NMS";
        yield return "INS";
    }
}
