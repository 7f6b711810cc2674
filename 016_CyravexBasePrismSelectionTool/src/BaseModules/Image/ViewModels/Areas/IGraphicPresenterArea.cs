// IGraphicPresenterArea: an area of a device graphic (image, rack, article, port, action field, plug-in graphic) with its sub-areas,
// the members that GraphicBaseViewModel, PluginGraphicPresenterArea and PreCalculatedGraphicViewModel share (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

public interface IGraphicPresenterArea : IGraphicPresenter, IDisposable
{
    IEnumerable<IGraphicPresenterArea> ActionFields { get; }

    Tuple<double, double> AreaPosition { get; }

    RenderedGraphicProperties GraphicProperties { get; }

    bool HasImage { get; set; }

    bool IsEmptyGraphic { get; }

    ObservableCollection<IGraphicPresenterArea> SubImageAreas { get; }

    IIdentifiable<string> GetIdentifiable();

    IEnumerable<IGraphicPresenterArea> GetNetworkComponents();

    void RefreshPresenter();
}

/// <summary>
/// A graphic area that knows the id its exported image is stored under.
/// </summary>
public interface IImageWithId
{
    string ImageId { get; }
}
