using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.ProductDefinition.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    /// <summary>
    /// Provides helper functionality for precalculation of graphic information.
    /// </summary>
    static class PreCalculationHelper
    {
        /// <summary>
        /// Calculates the width of the article, taking into account the network components.
        /// </summary>
        /// <param name="vm">The ViewModel of the article.</param>
        /// <param name="hasNetworkComponents">A flag indicating whether the article has network components.</param>
        /// <param name="scaleFactor">The scaling factor to adjust sizes.</param>
        /// <returns>The calculated width of the article.</returns>
        private static double CalculateArticleWidth(ArticleViewModel vm, bool hasNetworkComponents, double scaleFactor)
        {
            double baseWidth = vm.AreaSize.Item1 * scaleFactor;

            if (hasNetworkComponents)
            {
                double maxRightMargin = 0;
                double maxLeftMargin = 0;

                // Calculate maximum margins for Ports.
                var ports = vm.NetworkComponents.OfType<PortViewModel>().ToList();
                if (ports.Any())
                {
                    // The margins are seeded with 0, so negative margins never reduce the width.
                    maxLeftMargin = Math.Max(maxLeftMargin, ports.Max(p => p.Margin.Left));
                    maxRightMargin = Math.Max(maxRightMargin, ports.Max(p => p.Margin.Right));
                }

                // Calculate maximum margins for NetworkInterfaces.
                var interfaces = vm.NetworkComponents.OfType<NetworkInterfaceViewModel>().ToList();
                if (interfaces.Any())
                {
                    maxLeftMargin = Math.Max(maxLeftMargin, interfaces.Max(i => i.Margin.Left));
                    maxRightMargin = Math.Max(maxRightMargin, interfaces.Max(i => i.Margin.Right));
                }

                const double leftRightMargin = 16;

                // For example, port and interface margins of 4 on each side, a maximum left margin
                // of 10 and a maximum right margin of 12 give 16 + 4 + 4 + 10 + 12 = 46. At a
                // scale of 0.5 that becomes 23. The article is never narrower than its scaled area
                // width.
                double calculatedWidth =
                    leftRightMargin + GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Left
                    + GraphicBaseViewModel.PortAndNetworkInterfaceMargin.Right + maxLeftMargin + maxRightMargin;
                calculatedWidth *= scaleFactor;

                baseWidth = Math.Max(baseWidth, calculatedWidth);
            }

            return baseWidth;
        }

        public static void DumpTreeInfo(GraphicBaseViewModel viewModel, int level = 0)
        {
            // Array von SubImageAreas holen und null-Check machen
            if (viewModel.SubImageAreas != null)
            {
                // IEnumerable<GraphicBaseViewModel> bleibt erhalten
                foreach (var subImage in viewModel.SubImageAreas.OfType<GraphicBaseViewModel>())
                {
                    DumpTreeInfo(subImage, level + 1);
                }
            }
        }

        /// <summary>
        /// Wraps the specified Article ViewModel (including sub-images, action fields, and network components) 
        /// into PreCalculatedGraphicsInfo objects. 
        /// This method:
        ///  1) Wraps the main Article (with its position and size).
        ///  2) Recursively wraps sub-images of the article (if any).
        ///  3) Adapts coordinates and size of certain artifacts (e.g. Module special case).
        ///  4) Wraps all available action fields (with adaptations for special images).
        /// </summary>
        private static IEnumerable<PreCalculatedGraphicsInfo> WrapArticle(
            ArticleViewModel vm,
            double x,
            double y,
            double targetHeight,
            double dataHeight,
            RackTypes vmRackType)
        {
            // Calculate the scale factor for network components or adapt the height,
            // if there are no network components.
            double scaleFactor = targetHeight / dataHeight;
            if (vm.ImageType == Cyravex.Business.SelectionTool.Model.ImageTypes.Path
                || vm.ImageType == Cyravex.Business.SelectionTool.Model.ImageTypes.Rectangle)
            {
                // For Path and Rectangle images a target height of (near) zero keeps the natural
                // size with a factor of 1 instead of scaling everything to zero.
                scaleFactor = (targetHeight < double.Epsilon) ? 1.0 : (targetHeight / dataHeight);
            }

            // A zero dataHeight gives Infinity, and 0/0 gives NaN. Falling back to 1 keeps those
            // values out of every position and size derived below.
            if (double.IsInfinity(scaleFactor) || double.IsNaN(scaleFactor))
            {
                scaleFactor = 1;
            }

            bool hasNetworkComponents = vm.NetworkComponents?.Any() == true;
            double baseWidth = CalculateArticleWidth(vm, hasNetworkComponents, scaleFactor);

            // --- 1) Wraps the main article ---
            var mainX = x;
            var mainY = y;
            var targetHeight2 = targetHeight;
            if (vmRackType !=
                Cyravex.Business.ProductDefinition.Model.RackTypes.Switch)
            {
                // Outside switch racks the main height comes from the graphic height. A missing
                // graphic height becomes 0.
                targetHeight2 = vm.GraphicHeight.GetValueOrDefault() * scaleFactor;
            }

            var mainArticle = new PreCalculatedGraphicsInfo(
                vm,
                mainX,
                mainY,
                baseWidth,
                targetHeight2
            );

            if (vm.SlotOrientation == SlotOrientations.Horizontal)
            {
                mainArticle.Rotate = true;
            }

            // --- 2) Wraps sub-images (recursively), if present ---
            if (vm.SubImageAreas != null)
            {
                var subImageViewModels = vm.SubImageAreas.OfType<ArticleViewModel>().ToList();
                foreach (var subImageViewModel in subImageViewModels)
                {
                    // Base location for sub-image.
                    double subX = x;
                    double subY;
                    if (vmRackType !=
                        Cyravex.Business.ProductDefinition.Model.RackTypes.Switch)
                    {
                        // Outside switch racks a sub-image is offset from the parent's x, but its
                        // y is its own scaled vertical offset and does not include the parent's y.
                        subX += subImageViewModel.HorizontalOffset * scaleFactor;
                        subY = subImageViewModel.VerticalOffset * scaleFactor;
                    }
                    else // switch
                    {
                        subX = subImageViewModel.AreaPosition.Item1 * scaleFactor;
                        subY = subImageViewModel.AreaPosition.Item2 * scaleFactor;

                        // In switch layouts a BottomRight orientation uses only the area position.
                        // Other orientations add the offsets on top.
                        if (subImageViewModel.GraphicOrientation != AreaOrientations.BottomRight)
                        {
                            subX += subImageViewModel.HorizontalOffset * scaleFactor;
                            subY += subImageViewModel.VerticalOffset * scaleFactor;
                        }
                    }

                    if (vmRackType == Cyravex.Business.ProductDefinition.Model.RackTypes.Switch)
                    {
                        // The switch branch computes subX from the area position alone, so the
                        // main article's x is added here.
                        subX += mainArticle.Position.Item1;
                    }

                    // Take over the height of the parent image for the sub-image.
                    double subHeight = subImageViewModel.AreaSize.Item2 * scaleFactor;

                    // Recursive call for sub-images.
                    var subInfos = WrapArticle(subImageViewModel, subX, subY, subHeight,
                            subImageViewModel.AreaSize.Item2, vmRackType)
                        .ToList();


                    // The network components move from the main article to the last wrapped info
                    // of this sub-image. They stay on the main article when the sub-image list is
                    // empty, when that info wraps no article, or when it wraps a "Module". Because
                    // ClearNetworkComponents runs after the first move, a later sub-image receives
                    // whatever the main article holds by then.
                    if (hasNetworkComponents && subInfos.Any())
                    {
                        // Last() is used because WrapArticle yields sub-images first, then the
                        // main image, then action fields. Any action field therefore ends up as
                        // the last item.
                        var top = subInfos.Last();
                        var wrappedArticle = top.WrappedArticle;

                        if (wrappedArticle != null && wrappedArticle.Type != "Module")
                        {
                            // Add network components from the main article to the top-most sub-image.
                            top.AddNetworkComponents(mainArticle.NetworkComponents);
                            mainArticle.ClearNetworkComponents();
                        }
                    }

                    // First the sub-images, then the main image.
                    foreach (var subInfo in subInfos)
                    {
                        // put the sub image 1 level nearer to the front
                        // but before the action fields get applied
                        subInfo.ZIndex = mainArticle.ZIndex + 1;
                        subInfo.Rotate = mainArticle.Rotate;
                        yield return subInfo;
                    }
                }
            }

            // Finally, the main image.
            yield return mainArticle;

            // --- 3) Wrap action fields (if present) ---
            if (vm.ActionFields != null)
            {
                var actionFieldViewModels = vm.ActionFields.OfType<ActionFieldAreaViewModel>().ToList();
                foreach (var afViewModel in actionFieldViewModels)
                {
                    // Action fields are placed relative to the main article origin and scaled with
                    // the same factor as the article.
                    double afX = mainX + afViewModel.AreaPosition.Item1 * scaleFactor;
                    double afY = mainY + afViewModel.AreaPosition.Item2 * scaleFactor;
                    double afW = afViewModel.AreaSize.Item1 * scaleFactor;
                    double afH = afViewModel.AreaSize.Item2 * scaleFactor;

                    // For unique the source
                    afViewModel.GraphicSource = afViewModel;
                    yield return new PreCalculatedGraphicsInfo(afViewModel, afX, afY, afW, afH);
                }
            }
        }

        /// <summary>
        /// Wraps a specified DeviceViewModel (including rack and article child elements) 
        /// into PreCalculatedGraphicsInfo objects. 
        /// The layout (horizontal or vertical) depends on the device size.
        /// For vertical, child images are placed beneath the device; 
        /// for horizontal, child images are placed to the right.
        /// </summary>
        private static IEnumerable<PreCalculatedGraphicsInfo> WrapDevice(
            DeviceViewModel vm,
            double x,
            double y)
        {
            // Both local functions below capture xOffset and yOffset. The group rendered second
            // therefore starts where the first one ended.
            double xOffset = 0;
            double yOffset = 0;

            // like image
            if (vm.SubImageAreas != null)
            {
                // It has no sub-graphics
                if (!vm.SubImageAreas.Any() && vm.GraphicSource != null)
                {
                    // A device without sub-images is drawn at the origin with its graphic size,
                    // ignoring x and y. Missing sizes become 0.
                    var deviceInfo = new PreCalculatedGraphicsInfo(
                        vm,
                        0,
                        0,
                        vm.GraphicWidth.GetValueOrDefault(),
                        vm.GraphicHeight.GetValueOrDefault()
                    );

                    // Calculate the minimum scaling from NetworkComponents
                    if (Math.Abs(deviceInfo.NetworkComponentsScaling) < 0.0001)
                    {
                        // Get the minimum scaling from the ports
                        IEnumerable<PortViewModel> ports = deviceInfo.NetworkComponents.OfType<PortViewModel>();
                        IEnumerable<NetworkInterfaceViewModel> networks =
                            deviceInfo.NetworkComponents.OfType<NetworkInterfaceViewModel>();

                        var networkScaling = ports.Select(p => p.ResizeCoefficient)
                            .Concat(networks.Select(i => i.ResizeCoefficient))
                            .FirstOrDefault(f => Math.Abs(f) > 0.0001);
                        deviceInfo.NetworkComponentsScaling = networkScaling;
                    }

                    yield return deviceInfo;
                    // No further child elements: done.
                    yield break;
                }

                var toReturn = new List<PreCalculatedGraphicsInfo>();
                var childMap = new Dictionary<GraphicBaseViewModel, List<PreCalculatedGraphicsInfo>>();

                // Alle Rack- und Artikel-SubImages holen
                var subRacks = vm.SubImageAreas.OfType<RackViewModel>().ToList();
                var subArticles = vm.SubImageAreas.OfType<ArticleViewModel>().ToList();

                // Union removes duplicates and keeps racks before articles. The centering below
                // iterates this list and looks each entry up in childMap.
                var all = subRacks.Union<GraphicBaseViewModel>(subArticles).ToList();

                void RenderRack()
                {
                    foreach (var rackVm in subRacks)
                    {
                        // A height is passed only to children whose truncated y is 0, i.e. the
                        // first row. For example, y = 0.4 truncates to 0 and passes
                        // vm.AreaSize.Item2, while y = 120 passes 0.
                        var wrapped =
                            WrapRack(rackVm, x + xOffset, y + yOffset, (int)(y + yOffset) == 0
                                    ? vm.AreaSize.Item2
                                    : 0)
                                .ToList();

                        // Dictionary.Add throws if the same view model appears twice among the
                        // sub-image areas.
                        childMap.Add(rackVm, wrapped);

                        // xOffset auf Basis vom Layout anpassen
                        if (wrapped.Any())
                        {
                            if (vm.GraphicMetaInfo.DeviceRackOrientation == SlotOrientations.Horizontal)
                            {
                                // In a horizontal layout the next child starts at the right edge
                                // of the widest info so far. In a vertical layout it starts at the
                                // lowest bottom.
                                xOffset = wrapped.Max(w => w.Right);
                            }
                            else
                            {
                                yOffset = wrapped.Max(w => w.Bottom);
                            }
                        }

                        foreach (var infoR in wrapped)
                        {
                            // Children of a device carry the inverse of the device's resize
                            // coefficient. For example, a coefficient of 0.5 gives a scaling of 2.
                            infoR.NetworkComponentsScaling = 1 / vm.ResizeCoefficient;
                            toReturn.Add(infoR);
                        }
                    }
                }

                void RenderArticle()
                {
                    // Articles are placed in ascending order of their "Sorting" property. A
                    // property that cannot be converted to an Int32 makes Convert throw.
                    foreach (var articleVm in subArticles.OrderBy(article =>
                                 Convert.ToInt32(article.Article.GetProperty("Sorting"))))
                    {
                        // relative Position vom ArticleViewModel
                        // plus bisherigem Offset
                        var wrapped =
                            WrapArticle(articleVm,
                                    x + articleVm.AreaPosition.Item1 + xOffset,
                                    y + articleVm.AreaPosition.Item2 + yOffset,
                                    (int)(y + yOffset) == 0 ? vm.AreaSize.Item2 : 0,
                                    articleVm.AreaSize.Item2,
                                    Cyravex.Business.ProductDefinition.Model
                                        .RackTypes.Unknown)
                                .ToList();
                        childMap.Add(articleVm, wrapped);

                        // xOffset auf Basis vom Layout anpassen
                        if (wrapped.Any())
                        {
                            if (vm.GraphicMetaInfo.DeviceRackOrientation == SlotOrientations.Horizontal)
                            {
                                xOffset = wrapped.Max(w => w.Right);
                            }
                            else
                            {
                                yOffset = wrapped.Max(w => w.Bottom);
                            }
                        }

                        foreach (var infoA in wrapped)
                        {
                            infoA.NetworkComponentsScaling = 1 / vm.ResizeCoefficient;
                            toReturn.Add(infoA);
                        }
                    }
                }

                // The order decides which group takes the first offset, and so which group is
                // drawn first along the layout axis.
                if (vm.GraphicMetaInfo.ShowDeviceArticlesBeforeRacks)
                {
                    RenderArticle();
                    RenderRack();
                }
                else
                {
                    RenderRack();
                    RenderArticle();
                }

                // Alignment anhand der Gesamtheit
                if (vm.GraphicMetaInfo.DeviceRackOrientation == SlotOrientations.Horizontal)
                {
                    // In a horizontal layout only top alignment is handled; Center, Bottom and any
                    // other value throw.
                    switch (vm.GraphicMetaInfo.DeviceRackVerticalAlignment)
                    {
                        case Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects.SubImageVerticalAlignment.Top:
                            break;
                        case
                            Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects.SubImageVerticalAlignment.Center:
                        case
                            Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects.SubImageVerticalAlignment.Bottom:
                        default:
                            throw new NotImplementedException();
                    }
                }
                else
                {
                    switch (vm.GraphicMetaInfo.DeviceRackHorizontalAlignment)
                    {
                        case
                            Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects.SubImageHorizontalAlignment.Left:
                            break;
                        case
                            Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects.SubImageHorizontalAlignment.Right:
                            throw new NotImplementedException();
                        default:
                        {
                            // Each child group is centered against the widest right edge. For
                            // example, with a maximum Right of 200 and a group whose Right is 150,
                            // every info in that group moves by (200 − 150) / 2 = 25 in x. Max
                            // throws if childMap holds no infos.
                            var maxSubImageWidth = childMap.Values
                                .SelectMany(list => list)
                                .Max(child => child.Right);

                            foreach (var viewmodel in all)
                            {
                                // Max throws for a child whose wrapped list is empty.
                                var viewModelWidth = childMap[viewmodel].Max(subImage => subImage.Right);

                                foreach (var child in childMap[viewmodel])
                                {
                                    child.Position = new Tuple<double, double>(child.Position.Item1
                                            + (maxSubImageWidth - viewModelWidth) / 2,
                                        child.Position.Item2);
                                }
                            }

                            break;
                        }
                    }
                }

                foreach (var info in toReturn)
                {
                    yield return info;
                }
            }
        }

        /// <summary>
        /// Wraps a specified RackViewModel including its article child elements 
        /// into PreCalculatedGraphicsInfo objects.
        /// The horizontal layout is based on the accumulated width of all child articles.
        /// </summary>
        private static IEnumerable<PreCalculatedGraphicsInfo> WrapRack(
            RackViewModel vm,
            double x,
            double y,
            double height)
        {
            // For image types other than Path and Rectangle the factor stays 0, so a non-switch
            // rack gets a width of 0 while keeping the given height.
            double scaleFactor = 0;
            if (vm.ImageType == Cyravex.Business.SelectionTool.Model.ImageTypes.Path
                || vm.ImageType == Cyravex.Business.SelectionTool.Model.ImageTypes.Rectangle)
            {
                scaleFactor = 1;
            }

            if (vm.RackType == Cyravex.Business.ProductDefinition.Model.RackTypes.Switch)
            {
                // For switch racks the factor maps the rack's data height onto the given height.
                // For example, a height of 300 over an area height of 150 gives 2.
                scaleFactor = height / vm.AreaSize.Item2;
            }

            var rackInfo = new PreCalculatedGraphicsInfo(
                vm,
                x,
                y,
                vm.AreaSize.Item1 * scaleFactor,
                height
            );

            // The rack itself is yielded before its articles, so it precedes them in the output.
            yield return rackInfo;
#pragma warning disable S907

            var subArticles = vm.SubImageAreas.OfType<ArticleViewModel>().ToList();
            if (subArticles.Any())
            {
                // Base Height of the Area where Articles are placed inside
                var areaHeight = subArticles
                    .BreadthFlatten(item => item.SubImageAreas.OfType<ArticleViewModel>())
                    .Max(art => art.AreaSize.Item2 + art.AreaPosition.Item2);

                // Horizontal layout: position of each article based on the accumulated width.
                foreach (var articleVm in subArticles)
                {
                    if (vm.RackType == Cyravex.Business.ProductDefinition.Model.RackTypes.Switch)
                    {
                        // Switch articles are positioned by their own offsets scaled into the
                        // rack. Their y ignores the rack's y, and their height is their own area
                        // height scaled.
                        var articles = WrapArticle(articleVm,
                            articleVm.HorizontalOffset * scaleFactor + x, articleVm.VerticalOffset * scaleFactor,
                            articleVm.AreaSize.Item2 * scaleFactor, articleVm.AreaSize.Item2,
                            vm.RackType);

                        foreach (var article in articles)
                        {
                            yield return article;
                        }
                    }
                    else
                    {
                        var infos = WrapArticle(
                                articleVm,
                                x,
                                y,
                                height,
                                areaHeight,
                                vm.RackType)
                            .ToList();

                        // For Rail-Racks, the x position must be adjusted by the actual width.
                        if (vm.RackType == Cyravex.Business.ProductDefinition.Model.RackTypes.Rail && infos.Any())
                        {
                            // Calulate the minimum width of the bottom-most infos of the wrapped Article
                            // and add it to the minimum x of the base infos
                            var realWidthInfos = infos
                                .Where(w => w.Size.Item1 > 0 && w.WrappedViewModel is not ActionFieldAreaViewModel)
                                .ToList();

                            // if there are infos with a Size > 0 increment x by the smallest
                            if (realWidthInfos.Any())
                            {
                                var minimumWidth = realWidthInfos.Min(w => w.Size.Item1);
                                x += minimumWidth;
                            }
                            // else do not increment x
                        }

                        foreach (var info in infos)
                        {
                            yield return info;
                        }
                    }
                }
            }
        }
#pragma warning restore S907

        /// <summary>
        /// Wraps a simple graphic element (e.g. an SVG or a simple graphic).
        /// </summary>
        private static PreCalculatedGraphicsInfo WrapSimpleGraphic(SimpleGraphicViewModel vm)
        {
            return new PreCalculatedGraphicsInfo(
                vm,
                vm.AreaPosition.Item1,
                vm.AreaPosition.Item2,
                vm.AreaSize.Item1,
                vm.AreaSize.Item2
            );
        }

        /// <summary>
        /// Wraps a specified ImageViewModel into a PreCalculatedGraphicsInfo object.
        /// </summary>
        private static PreCalculatedGraphicsInfo WrapImage(ImageViewModel vm)
        {
            return new PreCalculatedGraphicsInfo(
                vm,
                vm.AreaPosition.Item1,
                vm.AreaPosition.Item2,
                vm.AreaSize.Item1,
                vm.AreaSize.Item2
            );
        }

        /// <summary>
        /// Enumerates all PreCalculatedGraphicsInfos that belong 
        /// to the specified DeviceViewModel (recursively for Racks and Articles).
        /// Depending on the device size, the child images are placed
        /// either vertically (bottom) or horizontally (right).
        /// </summary>
        public static IEnumerable<PreCalculatedGraphicsInfo> WrapViewModel(
            GraphicBaseViewModel viewModel,
            double x,
            double y)
        {
            var toReturn = new List<PreCalculatedGraphicsInfo>();

            // Branch by ViewModel type:
            if (viewModel is ArticleViewModel articleVm)
            {
                // A standalone article is drawn at its own area height, which gives a scale factor
                // of 1 unless that height is 0.
                toReturn.AddRange(WrapArticle(
                        articleVm, x, y, articleVm.AreaSize.Item2, articleVm.AreaSize.Item2, RackTypes.Unknown)
                    .ToList());
            }
            else if (viewModel is DeviceViewModel deviceVm)
            {
                toReturn.AddRange(WrapDevice(deviceVm, x, y));
            }
            else if (viewModel is RackViewModel rackVm)
            {
                // For a directly retrieved rack, height is not specified,
                // thus using a large constant.
                toReturn.AddRange(WrapRack(rackVm, x, y, int.MaxValue));
            }
            else if (viewModel is SimpleGraphicViewModel simpleGraphicVm)
            {
                toReturn.Add(WrapSimpleGraphic(simpleGraphicVm));
            }
            else if (viewModel is ImageViewModel imageVm)
            {
                toReturn.Add(WrapImage(imageVm));
            }
            else
            {
                // Unsupported view model types produce no infos. A debugger break is requested
                // first, which only takes effect when a debugger is attached.
                System.Diagnostics.Debugger.Break();
            }

            // Rotated infos are moved after all positions are final, so the move applies to the
            // completed layout.
            foreach (var vm in toReturn.Where(vm => vm.Rotate))
            {
                vm.MoveRotatedDown();
            }

            return toReturn;
        }
    }
}
