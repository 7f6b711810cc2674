/*
 * Wraps either a graphic view model or a plugin presenter and precomputes the layout used to
 * render and export it. Both constructors and RefreshPresenter run RefreshAreaInternal. It
 * rebuilds GraphicsInformations from the wrapped source, derives the total width and height, and
 * calls ExtractNetworkComponents, which sizes and positions the network components of each info
 * and collects them into one flat list. Components are placed in horizontal rows, in vertical
 * columns when the meta infos ask for compact layout, or by ArrangeNetworkInterfacesWithRedundancy
 * for infos holding a Dc24VoltRedundancy interface. The export methods refresh first and can take
 * the components out of the list while rendering.
 */
using Cyravex.Windows.Controls.Image;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Logging;
using Cyravex.Windows;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views;



namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
  // ReSharper disable once SuggestBaseTypeForParameter
  internal class PreCalculatedGraphicViewModel : ViewModelBase, IGraphicPresenterArea, IImageWithId
  {
    #region Fields

    /// <summary>
    /// Common view of whichever source was wrapped; the interface members below forward to it.
    /// </summary>
    private readonly IGraphicPresenterArea _graphicPresenterArea;

    /// <summary>
    /// Meta infos of the wrapped source, read for scale, minimum component size and the compact and
    /// exclude flags.
    /// </summary>
    private readonly GraphicMetaInfos _infos;

    /// <summary>
    /// Set only by the plugin constructor, null otherwise.
    /// </summary>
    private readonly PluginGraphicPresenterArea _pluginPresenter;

    /// <summary>
    /// Set only by the graphic view model constructor; null for plugin sources, which
    /// RefreshAreaInternal, HasImage and UpdateGraphicsDimensions check for.
    /// </summary>
    private readonly GraphicBaseViewModel _wrappedViewModel;

    /// <summary>
    /// Positioned components of all infos, cleared and refilled on every refresh; the export
    /// methods may empty and refill it.
    /// </summary>
    private ObservableCollection<GraphicBaseViewModel> _networkComponents;

    private double _totalHeight;

    private double _totalWidth;

    #endregion

    #region Constructors and Destructors

    public PreCalculatedGraphicViewModel(GraphicBaseViewModel wrappedViewModel)
    {
      _infos = wrappedViewModel.GraphicMetaInfo;
      _wrappedViewModel = wrappedViewModel;
      // Keeps SubImageAreas following the wrapped model when it reports a change of that property.
      _wrappedViewModel.PropertyChanged += OnWrappedViewModelPropertyChanged;
      _graphicPresenterArea = wrappedViewModel;
      _networkComponents = new ObservableCollection<GraphicBaseViewModel>();
      this.SubImageAreas = _wrappedViewModel.SubImageAreas;
      // Only an ArticleViewModel with horizontal slot orientation turns on RotateImage, and since
      // the property has only a getter it cannot change later.
      if (wrappedViewModel is ArticleViewModel articleViewModel)
      {
        if (articleViewModel.SlotOrientation == SlotOrientations.Horizontal)
        {
          this.RotateImage = true;
        }
      }

      // The collection must exist before RefreshAreaInternal clears and fills it, so the refresh
      // runs last, without refreshing the wrapped presenter.
      this.GraphicsInformations = new ObservableCollection<PreCalculatedGraphicsInfo>();
      this.RefreshAreaInternal(false);
    }

    /// <summary>
    /// No PropertyChanged subscription here, so SubImageAreas stays the collection read at
    /// construction, and RotateImage stays false.
    /// </summary>
    public PreCalculatedGraphicViewModel(PluginGraphicPresenterArea wrappedViewModel)
    {
      _infos = wrappedViewModel.GraphicMetaInfo;
      _pluginPresenter = wrappedViewModel;
      _graphicPresenterArea = wrappedViewModel;
      _networkComponents = new ObservableCollection<GraphicBaseViewModel>();
      this.SubImageAreas = _pluginPresenter.SubImageAreas;

      this.GraphicsInformations = new ObservableCollection<PreCalculatedGraphicsInfo>();
      this.RefreshAreaInternal(false);
    }

    #endregion

    #region Public Properties

    public ICollection<PreCalculatedGraphicsInfo> GraphicsInformations { get; }

    /// <summary>
    /// Computed on each read; ExtractNetworkComponents raises its change notification after
    /// rebuilding the list.
    /// </summary>
    public bool HasNetworkComponents => this.NetworkComponents.Any();

    public IEnumerable<GraphicBaseViewModel> NetworkComponents => _networkComponents;

    /// <summary>
    /// Taken from the last info with a positive value, or 1.0 for plugin sources; otherwise keeps
    /// its previous value, 0 at first.
    /// </summary>
    public double NetworkComponentsScaling { get; private set; }

    public bool RotateImage { get; }

    public double TotalHeight
    {
      get
      {
        return _totalHeight;
      }

      set
      {
        // Compares the truncated integer parts, so a change within the same whole unit is neither
        // stored nor notified: from 10.2, setting 10.8 keeps 10.2.
        if ((int)value == (int)_totalHeight)
        {
          return;
        }

        _totalHeight = value;
        this.OnPropertyChanged(nameof(TotalHeight));
      }
    }

    public double TotalWidth
    {
      get
      {
        return _totalWidth;
      }

      set
      {
        // Same truncated comparison as TotalHeight.
        if ((int)value == (int)_totalWidth)
        {
          return;
        }

        _totalWidth = value;
        this.OnPropertyChanged(nameof(TotalWidth));
      }
    }

    #endregion

    #region Private Methods

    private
       void
       AlignComponentsHorizontal(PreCalculatedGraphicsInfo info)
    {
      // A scale of exactly 0.96 is replaced by 3 for margins and offsets; any other scale is used
      // as is.
      var scale = _infos.Scale.Equals(0.96) ? 3d : _infos.Scale;
      var margin = new Margin(
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Left * scale,
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Top * scale,
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Right * scale,
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Bottom * scale);
      var infoWidth = info.Size.Item1;
      // Baseline of the current row, measured from the top: scaled info height minus the bottom
      // margin; each wrap lifts it by the tallest component of the finished row plus the top
      // margin.
      var infoHeight = (info.Size.Item2 * scale) - margin.Bottom;
      var offsetHorizontalCompleteComponent = margin.Left;
      var offsetHeightTotal = 0d;
      foreach (var networkComponent in info.NetworkComponents)
      {
        var networkComponentWidth = networkComponent.GraphicWidth
                                                    ?? networkComponent.AreaSize.Item1;
        var networkComponentHeight = networkComponent.GraphicHeight
                                                     ?? networkComponent.AreaSize.Item2;
        var offsetHorizonatlComponentSingle = offsetHorizontalCompleteComponent;
        // Starts a new row when the component plus the right margin would pass the scaled width.
        // Example with width 100, margins 5, components 40 wide: they go to 5, then 50, and the
        // third would end at 140, so it wraps to 5 one row higher.
        if ((offsetHorizonatlComponentSingle + networkComponentWidth + margin.Right)
            > (infoWidth * scale))
        {
          infoHeight -= (offsetHeightTotal + margin.Top);
          offsetHorizonatlComponentSingle = margin.Left;
          offsetHeightTotal = 0;
          offsetHorizontalCompleteComponent = offsetHorizonatlComponentSingle
                                              + networkComponentWidth
                                              + margin.Right;
        }
        else
        {
          offsetHorizontalCompleteComponent +=
             margin.Left + networkComponentWidth;
        }

        offsetHeightTotal = Math.Max(offsetHeightTotal, networkComponentHeight);
        networkComponent.HorizontalOffset = offsetHorizonatlComponentSingle;
        // Puts the component's bottom a margin above the row baseline; after that the info's X
        // position is added multiplied by scale and its Y position unscaled.
        networkComponent.VerticalOffset = infoHeight - networkComponentHeight - margin.Bottom;
        networkComponent.HorizontalOffset += info.Position.Item1 * scale;
        networkComponent.VerticalOffset += info.Position.Item2;
        _networkComponents.Add(networkComponent);
      }
    }

    /// <summary>
    /// Stacks components upward from the bottom of the info; when too little height remains above
    /// the stack, a new column starts to the right, past the widest component of the previous
    /// column plus right and left margins.
    /// </summary>
    private void AlignComponentsVertical(PreCalculatedGraphicsInfo info)
    {
      var scale = _infos.Scale.Equals(0.96) ? 3d : _infos.Scale;
      var margin = new Margin(
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Left * scale,
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Top * scale,
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Right * scale,
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Bottom * scale);
      var infoHeight = info.Size.Item2 * scale;
      var offsetHorizontalTotal = margin.Left;
      var offsetBottom = margin.Bottom;
      var offsetMaxWidth = 0d;
      foreach (var networkComponent in info.NetworkComponents)
      {
        var networkComponentWidth = networkComponent.GraphicWidth
                                                    ?? networkComponent.AreaSize.Item1;
        var networkComponentHeight = networkComponent.GraphicHeight
                                                     ?? networkComponent.AreaSize.Item2;
        var port = networkComponent as PortViewModel;
        // 1 for anything that is not a port, so the reserved slot below is then 16 times scale.
        var componentScaling = GetComponentScalingFactor(port);
        var offsetVertical = infoHeight - offsetBottom - margin.Bottom;
        // One slot is 16 times componentScaling times scale; a new column starts when the
        // remaining space is smaller than that plus the top margin.
        if (offsetVertical < margin.Top + (16 * componentScaling * scale))
        {
          offsetHorizontalTotal += offsetMaxWidth + margin.Right + margin.Left;
          offsetBottom = margin.Bottom;
          offsetVertical = infoHeight - offsetBottom - margin.Bottom;
          offsetMaxWidth = 0;
          offsetBottom += networkComponentHeight + margin.Bottom + margin.Top;
        }
        else
        {
          offsetBottom += networkComponentHeight + margin.Bottom + margin.Top;
        }

        offsetMaxWidth = Math.Max(offsetMaxWidth, networkComponentWidth);
        networkComponent.HorizontalOffset = offsetHorizontalTotal;
        // The top is set one slot above the stack line, whatever the component's own height.
        networkComponent.VerticalOffset = offsetVertical - (16 * componentScaling * scale);
        networkComponent.HorizontalOffset += info.Position.Item1 * scale;
        networkComponent.VerticalOffset += info.Position.Item2;
        _networkComponents.Add(networkComponent);
      }
    }

    /// <summary>
    /// Gives components with a zero side a fixed size and enlarges ones below the minimum size; it
    /// runs before alignment, which reads GraphicWidth and GraphicHeight.
    /// </summary>
    private void ApplyScaleFactorToComponents(PreCalculatedGraphicsInfo info)
    {
      var scale = _infos.Scale;
      foreach (var networkComponent in info.NetworkComponents)
      {
        var port = networkComponent as PortViewModel;
        if ((Math.Abs(networkComponent.AreaSize.Item1) < 0.0001)
            || (Math.Abs(networkComponent.AreaSize.Item2) < 0.0001))
        {
          var componentScaling = GetComponentScalingFactor(port);
          // Raises scale so 16 times scale reaches the minimum: with minimum 32 and scale 1 the
          // scale becomes 2, giving width 32; an RJ45 port has componentScaling 1 and so height
          // 32. The raised scale stays for later components in the loop.
          var requiredScaling = _infos.MinimumNetworkComponentSize / 16.0;
          scale = Math.Max(scale, requiredScaling);
          networkComponent.GraphicHeight = 16d * componentScaling * scale;
          networkComponent.GraphicWidth = 16d * scale;
        }

        else if ((networkComponent.AreaSize.Item1 < _infos.MinimumNetworkComponentSize)
            || (networkComponent.AreaSize.Item2 < _infos.MinimumNetworkComponentSize))
        {
          // Scales the graphic size so the smaller area side reaches the minimum: area 10 by 20
          // with minimum 30 gives factor 3.
          var size = Math.Min(
             networkComponent.AreaSize.Item1,
             networkComponent.AreaSize.Item2);
          // A component with a zero side is sized by the branch above and does not reach this one.
          var factorToMinSize = _infos.MinimumNetworkComponentSize / size;
          networkComponent.GraphicHeight *= factorToMinSize;
          networkComponent.GraphicWidth *= factorToMinSize;
        }
      }
    }

    /// <summary>
    /// Positions only the NetworkInterfaceViewModel entries, by their Position value, without
    /// applying the meta info scale; other components of the info are not moved here.
    /// </summary>
    private void ArrangeNetworkInterfacesWithRedundancy(
       IEnumerable<GraphicBaseViewModel> infoNetworkComponents,
       PreCalculatedGraphicsInfo info)
    {
      var portMarginWidth =
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Left +
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Right + 16;

      var portMarginHeight =
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Top +
         GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Bottom + 16;

      var networkComponentsWithRedundancy = infoNetworkComponents.OfType<NetworkInterfaceViewModel>();
      var total = info.Size.Item1;
      foreach (var network in networkComponentsWithRedundancy)
      {
        // Dc24Volt interfaces use the port margin width as size, others 20; the size only shifts
        // the centered position 1.
        var size = 20d;
        if (network.NetworkType == "Dc24Volt")
        {
          size = portMarginWidth;
        }

        double x;
        double y;
        // Position 1 is centered and raised above the bottom by the port margin height plus 20;
        // position 0 sits at a quarter of the width, any other value at three quarters. Example
        // with width 200 and size 20: position 1 gives x 95, then offset 90 plus info.Left.
        if (network.Position == 1)
        {
          x = (total / 2) - (size / 2) + 5;
          y = info.Bottom - portMarginHeight - 20;
        }
        else if (network.Position == 0)
        {
          x = total / 4;
          y = info.Bottom - 20;
        }
        else
        {
          x = total - (total / 4);
          y = info.Bottom - 20;
        }

        network.HorizontalOffset = x + info.Left - 5;
        network.VerticalOffset = y + 10;
        // Dc24Volt interfaces keep their graphic size; the others are multiplied by the info's
        // scaling, and a missing size becomes 0 through GetValueOrDefault.
        if (network.NetworkType != "Dc24Volt")
        {
          network.GraphicHeight = network.GraphicHeight.GetValueOrDefault() * info.NetworkComponentsScaling;
          network.GraphicWidth = network.GraphicWidth.GetValueOrDefault() * info.NetworkComponentsScaling;
        }
      }
    }

    /// <summary>
    /// Rebuilds the flat component list from every info; callers must fill GraphicsInformations
    /// first.
    /// </summary>
    private void ExtractNetworkComponents()
    {
      _networkComponents.Clear();
      foreach (var info in GraphicsInformations)
      {
        // Decides per info whether the redundancy layout is used.
        var hasNetworkComponentsWithRedundancy = info.NetworkComponents
                                                     .OfType<NetworkInterfaceViewModel>()
                                                     .Any(i => i.NetworkType
                                                         == "Dc24VoltRedundancy");
        if (hasNetworkComponentsWithRedundancy)
        {
          ArrangeNetworkInterfacesWithRedundancy(info.NetworkComponents, info);
          // Every component of a redundant picture is listed, but only the interfaces were
          // positioned above. In the detail view, ScaleAndAlignComponents positions and lists
          // them instead.
          if (!this.RenderForDetailView())
          {
            foreach (var networkComponent in info.NetworkComponents)
            {
              _networkComponents.Add(networkComponent);
            }
          }

          if (this.RenderForDetailView())
          {
            ScaleAndAlignComponents(info);
          }
        }
        else
        {
          ScaleAndAlignComponents(info);
        }
      }

      // The list has been rebuilt, so bindings reading HasNetworkComponents are told to read
      // again.
      this.OnPropertyChanged(nameof(HasNetworkComponents));
    }

    /// <summary>
    /// Scaling has to come first, since both alignments read the graphic sizes it sets.
    /// </summary>
    private void ScaleAndAlignComponents(PreCalculatedGraphicsInfo info)
    {
      this.ApplyScaleFactorToComponents(info);
      if (_infos.CompactNetworkComponents)
      {
        AlignComponentsVertical(info);
        return;
      }

      AlignComponentsHorizontal(info);
    }

    private bool RenderForDetailView()
    {
      // A scale above 1 counts as the detail view; at exactly 1 it does not.
      return _infos.Scale > 1d;
    }

    /// <summary>
    /// Desired port size relative to 53, so RJ45 and unlisted types give 1, the LC port 100/53,
    /// about 1.89, and RS485 130/53, about 2.45.
    /// </summary>
    private double GetComponentScalingFactor(PortViewModel port)
    {
      if (port == null)
      {
        return 1;
      }

      return GetDesiredNetworkComponentSize(port) / 53;
    }

    private double GetDesiredNetworkComponentSize(PortViewModel port)
    {
      if (port is null)
      {
        return 16;
      }

      // Maps the port type text to a size; any unlisted type falls back to 53.
      switch (port.PortType)
      {
        case "PlugType_IE_LC_Port":
          return 100;
        case "PlugType_IE_RJ45PRO":
        case "PlugType_IE_RJ45":
          return 53;
        case "PlugType_PB_RS485":
          return 130;
        case "PlugType_PB_M12":
        case "PlugType_IE_M12FCPRO":
          return 50;
        case "PlugType_IE_SC_RJ_POF":
        case "PlugType_IE_SC_RJ_POF_PRO":
          return 100;
        case "PlugType_PB_BFOC_PL":
        case "PlugType_PB_BFOC":
          return 90;
        default:
          return 53;
      }
    }

    private void OnWrappedViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only SubImageAreas changes are taken over; other properties of the wrapped model are
      // ignored.
      if (e.PropertyName == nameof(GraphicBaseViewModel.SubImageAreas))
      {
        this.SubImageAreas = _graphicPresenterArea.SubImageAreas;
      }
    }

    private void RefreshAreaInternal(bool refreshWrapped)
    {
      // Constructors pass false, RefreshPresenter passes true so the wrapped presenter recomputes
      // before its infos are read.
      if (refreshWrapped)
      {
        _graphicPresenterArea.RefreshPresenter();
      }

      this.GraphicsInformations.Clear();
      if (_wrappedViewModel != null)
      {
        foreach (var info in PreCalculationHelper.WrapViewModel(_wrappedViewModel, 0, 0))
        {
          if (info.GraphicSource != null)
          {
            // Infos without a source, or with both sides near zero, are dropped; an info with only
            // one zero side is kept.
            if ((Math.Abs(info.Size.Item1) < 0.001) && (Math.Abs(info.Size.Item2) < 0.001))
            {
              continue;
            }

            this.GraphicsInformations.Add(info);
            if (info.NetworkComponentsScaling > 0)
            {
              this.NetworkComponentsScaling = info.NetworkComponentsScaling;
            }
          }
        }
      }
      else
      {
        if (_pluginPresenter != null)
        {
          this.NetworkComponentsScaling = 1.0;
          // A plugin source becomes a single info at the origin with the plugin's own width and
          // height.
          this.GraphicsInformations.Add(new PreCalculatedGraphicsInfo(_pluginPresenter, 0d,
             0d, _pluginPresenter.Width, _pluginPresenter.Height));
        }
      }

      // With no infos the totals keep their previous values, which are still multiplied by the
      // scale below.
      if (this.GraphicsInformations.Any())
      {
        this.TotalWidth = this.GraphicsInformations.Max(inf => inf.Right);
        // A rotated info contributes its width to the height, since it lies on its side.
        this.TotalHeight = this.GraphicsInformations.Max(
           inf => inf.Position.Item2 + (inf.Rotate ? inf.Size.Item1 : inf.Size.Item2));
        // Height is at least 100 before scaling: content 60 high at scale 2 gives 200.
        this.TotalHeight = Math.Max(100, this.TotalHeight);
      }

      // Totals are scaled before the components are extracted and the wrapped graphic's size is
      // scaled.
      this.TotalWidth *= _infos.Scale;
      this.TotalHeight *= _infos.Scale;
      this.ExtractNetworkComponents();
      UpdateGraphicsDimensions();
    }

    /// <summary>
    /// Multiplies the wrapped graphic's size by the scale on each call; plugin sources are left
    /// alone.
    /// </summary>
    private void UpdateGraphicsDimensions()
    {
      if (_wrappedViewModel is null)
      {
        return;
      }

      _wrappedViewModel.GraphicWidth *= _infos.Scale;
      _wrappedViewModel.GraphicHeight *= _infos.Scale;
    }

    #endregion

    #region Interface Properties

    public IEnumerable<IGraphicPresenterArea> ActionFields => _graphicPresenterArea.ActionFields;

    public Tuple<double, double> AreaPosition => _graphicPresenterArea.AreaPosition;

    public Tuple<double, double> AreaSize => _graphicPresenterArea.AreaSize;

    public RenderedGraphicProperties GraphicProperties => _graphicPresenterArea.GraphicProperties;

    public bool HasImage
    {
      get
      {
        // Plugin sources report no image and ignore the setter.
        return _wrappedViewModel?.HasImage ?? false;
      }

      set
      {
        if (_wrappedViewModel != null)
        {
          _wrappedViewModel.HasImage = value;
        }
      }
    }

    /// <summary>
    /// For graphic view models the wrapped area must implement IImageWithId, otherwise the cast
    /// throws InvalidCastException.
    /// </summary>
    public string ImageId => _pluginPresenter?.ImageId ?? ((IImageWithId)_graphicPresenterArea).ImageId;
    
    public bool IsEmptyGraphic => _graphicPresenterArea.IsEmptyGraphic;

    public ObservableCollection<IGraphicPresenterArea> SubImageAreas { get; private set; }

    #endregion

    #region Interface Methods

    /// <summary>
    /// Refreshes, renders with lazy mode at the meta info scale, and on any exception logs it and
    /// returns null.
    /// </summary>
    public object ExportImage(
       ImageEncoders imageEncoder = ImageEncoders.Png,
       ImageExportFormats outputFormat = ImageExportFormats.Png,
       double resolution = 96d)
    {
      try
      {
        this.RefreshPresenter();
        var options = new GraphicExportOptions()
        {
          Encoder = imageEncoder,
          Format = outputFormat,
          Resolution = resolution,
          RenderMode = RenderModes.Lazy,
          Scale = _infos.Scale,
        };
        // When components are excluded, they are taken out for the render and restored afterwards
        // into the same collection instance.
        var networkComponents = _infos.ExcludeNetworkComponents
                                   ? _networkComponents.ToList()
                                   : new List<GraphicBaseViewModel>();
        // Components are taken out only for the render and put back below into the same collection
        // instance.
        if (_infos.ExcludeNetworkComponents)
        {
          _networkComponents.Clear();
        }
        var hasSubfields = _wrappedViewModel?.SubImageAreas is { Count: > 0 };
        var hasImageSource = _wrappedViewModel?.GraphicSource is string;
        var isSufaceFormat = outputFormat == ImageExportFormats.Svg;
        // The simple export of the source string is used only for SVG output of a string source
        // without sub areas; plugin sources have no wrapped model and always go through the
        // control render.
        var exportImage = hasSubfields || !(hasImageSource && isSufaceFormat)
                             ? GraphicExportHelper.GetExportImage<PreCalculatedGraphicsControl>(this, ImageId, options)
                             : GraphicExportHelper.SimpleImageExport((string)_wrappedViewModel.GraphicSource, ImageId, options);

        if (_infos.ExcludeNetworkComponents)
        {
          foreach (var networkComponent in networkComponents)
          {
            _networkComponents.Add(networkComponent);
          }
        }

        return exportImage;
      }
      catch (Exception ex)
      {
        GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", ex));
        return null;
      }
    }

    // ReSharper disable once InconsistentlySynchronizedField
    public void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Png, ImageExportFormats outputFormat = ImageExportFormats.Png, double resolution = 96d)
    {
      // Same preparation as ExportImage, but the removed components are put back in the completion
      // delegate, so the list stays empty until the helper calls back; errors are only logged, and
      // the callback is then not invoked by this method.
      try
      {
        this.RefreshPresenter();
        var options = new GraphicExportOptions()
        {
          Encoder = imageEncoder,
          Format = outputFormat,
          Resolution = resolution,
          RenderMode = RenderModes.Lazy,
          Scale = _infos.Scale,
        };

        var oldNetworkComponents = _infos.ExcludeNetworkComponents
                                      ? _networkComponents.ToList()
                                      : new List<GraphicBaseViewModel>();
        if (_infos.ExcludeNetworkComponents)
        {
          _networkComponents.Clear();
        }

        GraphicExportHelper.GetExportImageAsync<PreCalculatedGraphicsControl>(
           this,
           ImageId,
           delegate(object obj)
           {
             if (_infos.ExcludeNetworkComponents)
             {
               foreach (var networkComponent in oldNetworkComponents)
               {
                 _networkComponents.Add(networkComponent);
               }
             }

             exportCompletedCallBack(obj);
           },
           options);
      }
      catch (Exception ex)
      {
        GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", ex));
      }
    }

    public IIdentifiable<string> GetIdentifiable()
    {
      // Forwards to the wrapped source.
      return _graphicPresenterArea.GetIdentifiable();
    }

    // ReSharper disable AssignNullToNotNullAttribute
    public IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
    {
      // Returns the live collection, so callers see later rebuilds and export removals.
      return _networkComponents;
    }

    public void RefreshPresenter()
    {
      // Refreshes the wrapped presenter too, then rebuilds infos, totals and components.
      RefreshAreaInternal(true);
    }

    #endregion
  }
}
