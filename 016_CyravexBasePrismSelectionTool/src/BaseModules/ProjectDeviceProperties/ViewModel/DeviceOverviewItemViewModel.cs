/*
 * Wraps one device for an overview list and exposes its name, its type id, a failsafe flag and a
 * sketch graphic. The graphic is rebuilt on every read of GraphicPresenter. Each rebuild first
 * disposes the presenter made by the previous read. It then keys the new one by the device's
 * single orderable article MLFB, or by the device type id when no such article is resolved. The
 * last presenter still held is disposed together with the view model.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Graph;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;
using System;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

public class DeviceOverviewItemViewModel : ViewModelBase
{
    #region Construction and Destruction

    public DeviceOverviewItemViewModel(Device device, IProductService productService, ISolutionGraph solutionGraph)
    {
        Device = device;
        _productService = productService;
        _solutionGraph = solutionGraph;
    }

    #endregion
    #region public properties

    public Device Device { get; }

    public string DeviceName => Device.Name;

    public string DeviceTypeId => Device.DeviceTypeId;

    /// <summary>
    /// Each get builds a new presenter and disposes the previous one, so a binding should not keep
    /// an older instance.
    /// </summary>
    public IGraphicPresenterArea GraphicPresenter => SetUpdatedGraphicPresenter();

    public bool IsFailSafe => Device["Failsafe"].IsTruthy();

    public string ToolTipFailsafe => "DeviceOverview.IsFailSafe";

    #endregion

    #region public

    #region Overrides of ViewModelBase

    public override void Dispose()
    {
        base.Dispose();
        _graphicPresenterArea?.Dispose();
    }

    #endregion

    #endregion

    #region private

    private Article GetArticle()
    {
        var deviceFamily = _productService.GetDeviceFamily(Device.DeviceTypeId);
        if (null == deviceFamily)
        {
            // The exception propagates out of the GraphicPresenter getter, because GetArticle is
            // called there.
            throw new Exception("no deviceFamily found");
        }

        var needArticleForDeviceCreation = _productService.GetArticlePropertyValue(deviceFamily.Name, "NeedArticleForDeviceCreation");

        // A missing or true flag yields null, so the graphic is keyed by the device type id
        // instead of an article.
        if (needArticleForDeviceCreation.IsNull || needArticleForDeviceCreation.AsBool())
        {
            return null;
        }

        // Module articles flagged ArticleNotForDeviceCreation are dropped, so they cannot make the
        // article choice ambiguous.
        var articleModules =
            Device.GetArticlesAllWithOrderOnly<Module>(_solutionGraph, false)
                .Where(a => !_productService.GetArticlePropertyValue(a.Mlfb, "ArticleNotForDeviceCreation").AsBool()).ToList();

        var articlePlugins =
            Device.GetArticlesAllWithOrderOnly<Rack>(_solutionGraph, false)
                .Where(rack => rack.RackType == "Central").ToList<Article>();
        
        // Union removes duplicates with the default equality comparer before the count check.
        var articles = articleModules.ToList().Union(articlePlugins).ToList();
        // Only a single unambiguous article is used; for example, one module plus one central rack
        // gives a count of 2, so null is returned.
        if (articles.Count != 1)
        {
            return null;
        }
        return articles[0];
    }

    /// <summary>
    /// Creates a fully initialized instance of <see cref="IGraphicPresenterArea"/> for the view to display.
    /// </summary>
    private IGraphicPresenterArea SetUpdatedGraphicPresenter()
    {
        // The old presenter is released before the new one replaces the field, so only one is ever
        // held for Dispose.
        if (_graphicPresenterArea != null)
        {
            _graphicPresenterArea.Dispose();
            _graphicPresenterArea = null;
        }

        var article = GetArticle();

        string resourceKey = null != article ? article.Mlfb : Device.DeviceTypeId;
        if (string.IsNullOrEmpty(resourceKey))
        {
            return null;
        }

        var graphicMetaInfos = new GraphicMetaInfos(_productService, ImageTypes.Sketch);
        _graphicPresenterArea = GraphicPresenterFactory.GetGraphicPresenter(resourceKey, graphicMetaInfos);
        return _graphicPresenterArea;
    }

    #endregion

    #region private fields

    private IGraphicPresenterArea _graphicPresenterArea;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;


    #endregion
}
