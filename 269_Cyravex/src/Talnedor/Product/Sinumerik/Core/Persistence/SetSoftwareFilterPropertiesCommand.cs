/*
 * Serves as the abstract base for commands that write a FilterSoftwareModel selection into the
 * device's Ppu, Software and CncSoftware containers. The execute checks compare the graph's Ppu
 * article and the old and new Mlfb-to-count dictionaries. ExecuteWithoutTransaction updates the
 * device flags, replaces the Ppu article and may empty containers. It then reconciles each
 * software container against its dictionary so that every Mlfb appears as many times as its count.
 * Subclasses can override ShouldRemoveSoftware and the parameterless CanExecuteInternal, and can
 * set MarkAsNonDefault before execution.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal abstract class SetSoftwareFilterPropertiesCommand : UpdateCommandBase
{
    private readonly FilterSoftwareModel _filterModel;
    /// <summary>
    /// The prior selection, used only to detect changes and to decide which containers to empty.
    /// </summary>
    private readonly FilterSoftwareModel _oldFilterModel;

    protected SetSoftwareFilterPropertiesCommand(Device device, FilterSoftwareModel filterModel, FilterSoftwareModel oldFilterModel) : base(device)
    {
        _filterModel = filterModel;
        _oldFilterModel = oldFilterModel;
    }

    /// <summary>
    /// Must be set before ExecuteWithoutTransaction; when true, execution writes false to
    /// ApplyDefaultSoftwareArticlesSelection, and when false that flag is left as it is.
    /// </summary>
    public bool MarkAsNonDefault { get; set; }
    public override void ExecuteWithoutTransaction()
    {
        if (MarkAsNonDefault)
        {
            Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", false, true);
        }

        if (_filterModel.DisclaimerAccepted)
        {
            Device.SetProperty("SinumerikDisclaimerWarning", true, true);
        }

        // The Ppu container is created even when SelectedPpu is empty, in which case
        // CreateOrChangePpu returns without touching it.
        var ppu = GetOrCreateContainer("Ppu");
        CreateOrChangePpu(ppu);

        if (ShouldRemoveSoftware())
        {
            RemoveContainer("Software");
            // Clearing mutates the caller's filter model, so the reconciliation below creates no
            // Software articles and the recreated container stays empty.
            _filterModel.SelectedSoftwareWithCount.Clear();
        }

        var software = GetOrCreateContainer("Software");
        CreateOrChangeSoftware(software, _filterModel.SelectedSoftwareWithCount);

        if (ShouldRemoveCncSoftware())
        {
            // After removal the container is recreated empty, so the reconciliation below adds
            // every requested CncSoftware article anew, since this dictionary is not cleared.
            RemoveContainer("CncSoftware");
        }

        var cncSoftware = GetOrCreateContainer("CncSoftware");
        CreateOrChangeSoftware(cncSoftware, _filterModel.SelectedCncSoftwareWithCount);
    }

    protected override string CommandActionContext { get; } = "Sinumerik.UpdatePPU";

    protected override bool CanExecuteInternal(object? parameter)
    {
        // Both execute checks route to the parameterless overload, so a subclass overrides one
        // method to change both.
        return CanExecuteInternal();
    }

    protected override bool CheckExecuteParameter(object? parameter)
    {
        return CanExecuteInternal();
    }

    /// <summary>
    /// True when the dictionaries differ: equal counts plus every old key present in the new
    /// dictionary means the key sets match, so only values remain to compare; e.g. old {A:1,B:2},
    /// new {A:1,C:2} has equal counts but B is missing, giving true.
    /// </summary>
    protected bool CncSoftwareChanged()
    {
        if (_oldFilterModel.SelectedCncSoftwareWithCount.Count != _filterModel.SelectedCncSoftwareWithCount.Count)
        {
            return true;
        }

        foreach (var key in _oldFilterModel.SelectedCncSoftwareWithCount.Keys)
        {
            if (!_filterModel.SelectedCncSoftwareWithCount.ContainsKey(key))
            {
                return true;
            }

            var newValue = _filterModel.SelectedCncSoftwareWithCount[key];
            var oldValue = _oldFilterModel.SelectedCncSoftwareWithCount[key];
            if (newValue != oldValue)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same comparison as CncSoftwareChanged, applied to SelectedSoftwareWithCount.
    /// </summary>
    protected bool SoftwareChanged()
    {
        if (_oldFilterModel.SelectedSoftwareWithCount.Count != _filterModel.SelectedSoftwareWithCount.Count)
        {
            return true;
        }

        foreach (var key in _oldFilterModel.SelectedSoftwareWithCount.Keys)
        {
            if (!_filterModel.SelectedSoftwareWithCount.ContainsKey(key))
            {
                return true;
            }

            var newValue = _filterModel.SelectedSoftwareWithCount[key];
            var oldValue = _oldFilterModel.SelectedSoftwareWithCount[key];
            if (newValue != oldValue)
            {
                return true;
            }
        }

        return false;
    }

    protected bool ShouldRemoveCncSoftware()
    {
        return _filterModel.SelectedCncVariant == _oldFilterModel.SelectedCncVariant;
    }

    public virtual bool ShouldRemoveSoftware()
    {
        return _filterModel.SelectedPpu != _oldFilterModel.SelectedPpu;
    }

    /// <summary>
    /// Returns true when there is no Ppu container or it holds no article; otherwise true if the
    /// first article's Mlfb differs from SelectedPpu or either software dictionary changed.
    /// </summary>
    protected virtual bool CanExecuteInternal()
    {
        var ppuContainer = GetContainer("Ppu");

        if (ppuContainer == null)
        {
            return true;
        }

        var ppu = SolutionGraph.GetDirectChildren<Article>(ppuContainer, false).FirstOrDefault();

        if (ppu == null)
        {
            return true;
        }

        return ppu.Mlfb != _filterModel.SelectedPpu || SoftwareChanged() || CncSoftwareChanged();
    }

    /// <summary>
    /// An empty SelectedPpu leaves the container untouched; otherwise every existing child is
    /// removed and one freshly created article is added, even when its Mlfb is unchanged.
    /// </summary>
    protected void CreateOrChangePpu(ArticleContainer container)
    {
        if (string.IsNullOrEmpty(_filterModel.SelectedPpu))
        {
            return;
        }

        var oldPpus = SolutionGraph.GetDirectChildren<Article>(container, false).ToList();
        SolutionGraph.Remove(oldPpus);
        var ppu = SolutionProductHelper.CreateArticle(_filterModel.SelectedPpu, ProductService, Device.DeviceTypeId);
        ppu.IsOrder = Device.IsOrder;
        ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { ppu }, true);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(ppu, SolutionGraph, ProductService);
    }

    /// <summary>
    /// Reconciles the container's articles with an Mlfb-to-count map. Articles whose Mlfb is not a
    /// key are queued for removal; surplus beyond a count is queued and shortfall is created one by
    /// one. E.g. existing X,X,X,Y and map {X:1,Z:2}: Y and two X are removed, and two Z are
    /// created.
    /// </summary>
    protected void CreateOrChangeSoftware(ArticleContainer container, Dictionary<string, int> filterModelSelectedSoftwareWithCount)
    {
        var oldSoftware = SolutionGraph.GetDirectChildren<Article>(container, false).ToList();
        var oldArticles = oldSoftware.Where(x => filterModelSelectedSoftwareWithCount.ContainsKey(x.Mlfb)).ToList();
        var oldArticlesToBeRemoved = oldSoftware.Except(oldArticles).ToList();
        var softwareArticleGrouping = oldArticles.GroupBy(x => x.Mlfb).ToList();
        foreach (var software in filterModelSelectedSoftwareWithCount)
        {
            var oldArticlesForSoftware = softwareArticleGrouping.FirstOrDefault(x => x.Key == software.Key);
            var oldArticlesCount = oldArticlesForSoftware?.Count() ?? 0;
            // Skip keeps the first N articles of the group in graph order and queues the rest; a
            // count of 0 queues every existing article with that Mlfb.
            if (oldArticlesCount > software.Value && oldArticlesForSoftware != null)
            {
                oldArticlesToBeRemoved.AddRange(oldArticlesForSoftware.Skip(software.Value));
            }
            else if (oldArticlesCount < software.Value)
            {
                for (var i = oldArticlesCount; i < software.Value; i++)
                {
                    var additionalSoftware = software;
                    var additionalCncSoftware = SolutionProductHelper.CreateArticle(additionalSoftware.Key, ProductService, Device.DeviceTypeId);
                    additionalCncSoftware.IsOrder = Device.IsOrder;
                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { additionalCncSoftware }, true);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(additionalCncSoftware, SolutionGraph, ProductService);
                }
            }
        }

        // Removal is done once, after all additions, using the list gathered from both the
        // missing-key and surplus cases.
        SolutionGraph.Remove(oldArticlesToBeRemoved);
    }

}
