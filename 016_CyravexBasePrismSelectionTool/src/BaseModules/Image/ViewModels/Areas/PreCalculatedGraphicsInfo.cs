/*
 * Wraps a graphic area together with its placement in a composed statement graphic. The placement
 * is a top-left position, a size that Rotate swaps, and derived edges. One constructor wraps a
 * graphic view model, copies its dimensions, and measures the source file when either dimension is
 * missing. The other wraps a plugin area at its fixed 100 by 100 size and collects its interface
 * and port markers. Network components can be extended or cleared afterwards, and clearing also
 * pushes the item behind everything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

/// <summary>
///     Contains all information to create a DP statement graphic.
/// </summary>
internal class
    PreCalculatedGraphicsInfo : ViewModelBase
{
    [NotNull] private readonly GraphicBaseViewModel _wrappedViewModel;

    private bool _rotate;

    public PreCalculatedGraphicsInfo([NotNull] GraphicBaseViewModel vm, double x, double y, double width, double height)
    {
        _wrappedViewModel = vm;
        // A null component list from the wrapped model becomes an empty sequence, so
        // HasNetworkComponents and AddNetworkComponents never see null.
        NetworkComponents = _wrappedViewModel.NetworkComponents ?? Enumerable.Empty<GraphicBaseViewModel>();
        GraphicSource = _wrappedViewModel.GraphicSource;
        Position = new Tuple<double, double>(x, y);
        Size = new Tuple<double, double>(width, height);
        GraphicHeight = vm.GraphicHeight;
        GraphicWidth = vm.GraphicWidth;

        // If either dimension is missing, both are replaced by the measured file size. A source
        // that is not a string gives a null path, which File.Exists rejects, so both become 0.
        if (GraphicWidth is null || GraphicHeight is null)
        {
            var actionFieldDimensions =
                GraphicsDimensionsCache.GetImageDimension(vm.GraphicSource as string, false);
            GraphicWidth = actionFieldDimensions.Item1;
            GraphicHeight = actionFieldDimensions.Item2;
        }
    }

    public PreCalculatedGraphicsInfo(PluginGraphicPresenterArea vm, double x, double y, double width, double height)
    {
        var networkInterfaces = vm.SubImageAreas.OfType<NetworkInterfaceViewModel>();
        var ports = vm.SubImageAreas.OfType<PortViewModel>();

        // Interfaces come first, then ports, and the combined order is reversed and fixed in a
        // list. For example, interfaces A and B with port P give P, B, A.
        NetworkComponents = networkInterfaces.Cast<GraphicBaseViewModel>().Concat(ports).Reverse().ToList();
        // The plugin area itself serves as the source, and the wrapped view model stays unset, so
        // WrappedArticle is null for this constructor.
        GraphicSource = vm;
        Position = new Tuple<double, double>(x, y);
        Size = new Tuple<double, double>(width, height);
        GraphicHeight = vm.AreaSize.Item2;
        GraphicWidth = vm.AreaSize.Item1;
    }

    /// <summary>
    /// Bottom and Right use the current size, so after Rotate they reflect the swapped width and
    /// height.
    /// </summary>
    public double Bottom => Top + Size.Item2;

    public double? GraphicHeight { get; set; }

    public object GraphicSource { get; }

    public double? GraphicWidth { get; set; }

    public bool HasNetworkComponents => NetworkComponents.Any();

    public double Left => Position.Item1;

    public IEnumerable<GraphicBaseViewModel> NetworkComponents { get; private set; }

    public double NetworkComponentsScaling { get; set; }

    public Tuple<double, double> Position { get; set; }

    public double Right => Left + Size.Item1;

    public bool Rotate
    {
        get => _rotate;
        set
        {
            // The size is swapped only when the flag actually changes, so setting the same value
            // twice does not swap back. For example, size (40, 10) becomes (10, 40) after Rotate
            // is set to true.
            if (_rotate != value)
                Size = new Tuple<double, double>(Size.Item2, Size.Item1);
            _rotate = value;
        }
    }

    public Tuple<double, double> Size { get; set; }

    public double Top => Position.Item2;

    /// <summary>
    /// This is non-null only when the first constructor received an ArticleViewModel.
    /// </summary>
    [CanBeNull] public Article WrappedArticle => (_wrappedViewModel as ArticleViewModel)?.Article;

    [NotNull] public GraphicBaseViewModel WrappedViewModel => _wrappedViewModel;

    public int ZIndex { get; set; }

    public void AddNetworkComponents(IEnumerable<GraphicBaseViewModel> networkComponents)
    {
        // Concat is lazy, so each call wraps the previous sequence. Duplicates are kept, and
        // sources are re-enumerated whenever the components are read.
        NetworkComponents = NetworkComponents.Concat(networkComponents);
    }

    public void ClearNetworkComponents()
    {
        NetworkComponents = Enumerable.Empty<GraphicBaseViewModel>();
        ZIndex = -1; // Hidden behind everything else -> no border for images without network components
    }

    /// <summary>
    ///     Is required to transform PreCalculatedGraphicsInfo to fit in the fps statement
    ///     rotation of the ViewModels 180°
    /// </summary>
    public void MoveRotatedDown()
    {
        // Y moves down by the current width, which after a rotation is the former height. For
        // example, position (5, 20) with size (10, 40) becomes (5, 30).
        Position = new Tuple<double, double>(Position.Item1, Position.Item2 + Size.Item1);
    }
}
