/*
 * Sizes and orders the image areas of a device graphic, using template area properties and the
 * solution graph. GetSubSlots reads a template's slot areas and matches each one to a sub slot by
 * slot id. For each match it builds an ArticleViewModel and sizes it through DefineSlotAreaSize,
 * which goes through SetStandardArticleImageProperties to SetStandardImageProperties and then
 * resizes the sub areas. Area property values are fractions of the parent graphic's width and
 * height, and SetRotateImageProperties applies them with the axes swapped. CustomizeEmptySlotSize
 * scales an empty slot by a device-dependent factor, RepostioningArticles reorders the articles of
 * one image type, and GetAdditionalSubArticles derives a terminal module accessory for one device
 * type.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Helper
{
    internal static class GraphicVisualizationHelper
    {
        /// <summary>
        /// Fügt dem leeren Slot Höhe und Breite hinzu.
        /// </summary>
        /// <param name="image">Ein Image.</param>
        public static void CustomizeEmptySlotSize(ArticleViewModel image)
        {
            // Only a slot with no articles at all is scaled; a slot that holds an article keeps
            // its size.
            if (null == image?.Slot)
            {
                return;
            }

            var articles = image.Slot.GetArticlesAll(image.SolutionGraph).ToArray();

            if (articles.Any())
            {
                return;
            }

            // The factor is chosen from the parent device's type id, so a slot that has no parent
            // Device keeps its size.
            var device = image.SolutionGraph.GetParent<Device>(image.Slot);
            if (null == device)
            {
                return;
            }

            // Height and width are multiplied by the same factor, so the aspect ratio is kept. For
            // example, 100 x 40 with factor 1.4563 becomes 145.63 x 58.252. Each call multiplies
            // again, so calling twice scales the slot twice.
            double factor = 1.0;
            switch (device.DeviceTypeId)
            {
                case "LOGO8":
                    factor = 2.01290000;
                    break;
                case "S7_300":
                case "ET200_PRO":
                case "ET200_M":
                case "S7_1200":
                    factor = 1.45630000;
                    break;
                case "S7_400":
                    factor = 0.96030000;
                    break;
                case "S7_1500":
                case "ET200_MP":
                    factor = 0.96150000;
                    break;
                case "ET200_S":
                case "ET200_SP":
                    factor = 2.15530000;
                    // Within this group, the factor changes if the rack's order number also maps
                    // to the ET200_AL device type id, as the product service reports it.
                    Rack rack = image.Slot.GetRack(image.SolutionGraph);
                    if (rack != null && image.ProductService.GetDeviceTypeIdsForArticle(rack.Mlfb).Contains("ET200_AL"))
                    {
                        factor = 1.51000000;
                    }
                    break;
                case "MS_M200D":
                    factor = 0.80000000;
                    break;
                // Unknown device type ids use factor 1, which leaves the size unchanged.
                default:
                    factor = 1.0;
                    break;
            }

            image.GraphicHeight = image.GraphicHeight * factor;
            image.GraphicWidth = image.GraphicWidth * factor;
        }

        /// <summary>
        /// Setzt die Add-/Subtrale Eigenschaften eines Images im Kontext von absoluten Margin-Angaben anhand der gesetzten SuitableAreaProperties der übergebenen GraphicBase und wendet ebenfalls die Graphic-Eigenschaften auf das BaseImage an.
        /// </summary>
        /// <param name="graphicBase">die GraphicBase.</param>
        /// <param name="slotArea">ein Slot.</param>
        /// <param name="graphicAreaProperty">gültige GraphicAreaPropertys.</param>
        public static void DefineSlotAreaSize(GraphicBaseViewModel graphicBase, ArticleViewModel slotArea, IEnumerable<GraphicAreaProperty> graphicAreaProperty)
        {
            if (slotArea == null)
            {
                return;
            }

            // The size and offsets are set first, so ResizeSubImageAreas works from this area's
            // updated values.
            SetStandardArticleImageProperties(graphicAreaProperty, graphicBase, slotArea);

            slotArea.ResizeSubImageAreas();
        }

        /// <summary>
        /// Moves every entry whose Article matches condition out of articles and returns them in
        /// enumeration order. Entries without an Article are skipped and stay in the collection.
        /// </summary>
        private static IEnumerable<ArticleViewModel> ExtractArticles(ICollection<ArticleViewModel> articles, Func<Article, bool> condition)
        {
            var result = new List<ArticleViewModel>();
            var toRemove = new List<ArticleViewModel>();

            foreach (var articleViewModel in articles)
            {
                if (!(articleViewModel.GetIdentifiable() is Article article))
                {
                    continue;
                }

                if (!condition.Invoke(article))
                {
                    continue;
                }

                toRemove.Add(articleViewModel);
                result.Add(articleViewModel);
            }

            // Removal waits until the loop has finished, because removing from the collection
            // while enumerating it would break the foreach.
            toRemove.ForEach(item => articles.Remove(item));
            return result;
        }

        /// <summary>
        /// Bestimme die Artikel, die zusätzlich zum eigegebenen Artikel in dem selben Slot stehen sollen.
        /// </summary>
        /// <param name="solutionGraph">Die für die Analyse zu verwendende Solution.</param>
        /// <param name="article">Der Artikel, für den der Kontext bestimmt werden soll.</param>
        /// <param name="productService">Der für die Analyse zu verwendende Productservice.</param>
        /// <returns>Die zusätzlich relevanten Artikel.</returns>
        public static IEnumerable<Article> GetAdditionalSubArticles(ISolutionGraph solutionGraph, Article article, IProductService productService)
        {
            if ((null == solutionGraph) || (null == article) || (null == productService))
            {
                return Enumerable.Empty<Article>();
            }

            var device = solutionGraph.GetParent<Device>(article);
            if (null == device)
            {
                return Enumerable.Empty<Article>();
            }

            // Only this one device type yields extra articles; every other device, and an article
            // without an incoming slot, gets an empty sequence.
            if (device.DeviceTypeId == "ET200_ISP")
            {
                var slot = article.GetSlotIncoming(solutionGraph);
                if (null != slot)
                {
                    // The list starts with the article's own order number, and the helper may
                    // append one more. Skip(1) drops the article itself, so at most one accessory
                    // is created, from the appended order number.
                    var slotArticles = GetArticlesToShowOnSlotEt200Isp(slot, new List<string> { article.Mlfb }, solutionGraph, productService).ToList();
                    return slotArticles.Skip(1).Select(SolutionFactory.CreateAccessory);
                }
            }

            return Enumerable.Empty<Article>();
        }

        /// <summary>
        /// Returns articlesInSlot plus at most one extra order number, the terminal module this
        /// slot takes over from its predecessor. An empty input is returned unchanged.
        /// </summary>
        private static IEnumerable<string> GetArticlesToShowOnSlotEt200Isp(Slot slot, IEnumerable<string> articlesInSlot, ISolutionGraph solutionGraph, IProductService productService)
        {
            var result = articlesInSlot.ToList();

            if (!result.Any())
            {
                return result;
            }

            // A slot that already holds a terminal module needs nothing added.
            var isTerminalModule = slot.GetArticlesAll(solutionGraph).Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Terminalmodule"));
            if (isTerminalModule)
            {
                return result;
            }

            var predecessor = slot.GetPredecessorSlot(solutionGraph);
            if (null == predecessor)
            {
                return result;
            }

            var terminalModule = predecessor.GetArticlesAll(solutionGraph).FirstOrDefault(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Terminalmodule"));
            if (null == terminalModule)
            {
                return result;
            }

            // If the predecessor carries an interface module and this slot carries an electronic
            // module, a fixed order number is added. Which of the two is picked depends on whether
            // the predecessor's terminal module belongs to the screw contact group. In every other
            // case, the predecessor's own terminal module order number is repeated.
            var module = slot.PluggedModule(solutionGraph);
            var predecessorModule = predecessor.PluggedModule(solutionGraph);
            if (productService.IsMemberOfArticleGroup(predecessorModule.Mlfb, "Interfacemodule") &&
                productService.IsMemberOfArticleGroup(module.Mlfb, "ElectronicModule"))
            {
                result.Add(productService.IsMemberOfArticleGroup(terminalModule.Mlfb, "TerminalModuleScrewContacts") ? "6ES7193-7CA00-0AA0" : "6ES7193-7CA10-0AA0");
                return result;
            }

            result.Add(terminalModule.Mlfb);
            return result;
        }

        /// <summary>
        /// Ermittelt die SlotAreaViewModels.
        /// </summary>
        /// <param name="subSlots">SubSlots aus der Gürtelrotation.</param>
        /// <param name="graphicBase">GraphicBaseViewModel.</param>
        /// <param name="isWebGraphic">Ist das die WebGraphic?</param>
        /// <returns>IEnumerable of IGraphicPresenterArea.</returns>
        public static IEnumerable<IGraphicPresenterArea> GetSubSlots(IEnumerable<Slot> subSlots, GraphicBaseViewModel graphicBase, bool isWebGraphic)
        {
            var articleAreaViewModels = new List<IGraphicPresenterArea>();

            if (null == graphicBase)
            {
                return articleAreaViewModels;
            }

            if (string.IsNullOrEmpty(graphicBase.GraphicTemplateId))
            {
                return articleAreaViewModels;
            }

            // Sub slots that are not an IList give an empty result. The same happens with a
            // missing graphic base, template id or graphic service.
            if (!(subSlots is IList<Slot> slotsToTest))
            {
                return articleAreaViewModels;
            }

            if (null == graphicBase.GraphicService)
            {
                return articleAreaViewModels;
            }

            var areaProperties = graphicBase.GraphicService.GetGraphicAreaProperties(graphicBase.GraphicTemplateId);
            // Area properties arrive as a flat list. Grouping them by AreaName gives one group per
            // area, and only the groups whose area type is Slot are used.
            var slots = areaProperties.GroupBy(item => item.AreaName).Where(area => graphicBase.GraphicService.GetGraphicAreaType(area.Key) == AreaTypes.Slot);
            foreach (var area in slots)
            {
                var slotIdProperty = area.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.SlotID));

                if (null == slotIdProperty)
                {
                    continue;
                }

                // The SlotID value is converted with the current culture. A value that is not an
                // integer throws here.
                var articleSlotId = Convert.ToInt32(slotIdProperty.Value);

                // The slot type is looked up again for every candidate in every area. A slot whose
                // device or slot type cannot be resolved never matches, and an area with no
                // matching slot is skipped.
                var slot = slotsToTest.FirstOrDefault(
                        tmpSlot =>
                        {
                            var tmpSlotType = GetSlotType(graphicBase.ProductService, graphicBase.SolutionGraph, tmpSlot);
                            if (null == tmpSlotType)
                            {
                                return false;
                            }

                            return tmpSlotType.SlotId == articleSlotId;
                        });

                if (null == slot)
                {
                    continue;
                }

                var slotImageArea = new ArticleViewModel(slot, graphicBase.GraphicMetaInfo, graphicBase, isWebGraphic);

                DefineSlotAreaSize(graphicBase, slotImageArea, area);
                articleAreaViewModels.Add(slotImageArea);
            }

            return articleAreaViewModels;
        }

        /// <summary>
        /// Ermittelt den SlotType.
        /// </summary>
        /// <param name="productService">IProductService object.</param>
        /// <param name="graph">ISolutionGraph object.</param>
        /// <param name="slot">Slot object.</param>
        /// <returns>SlotType.</returns>
        private static SlotType GetSlotType(IProductService productService, ISolutionGraph graph, Slot slot)
        {
            // Returns null when the slot has no device. Otherwise the product service resolves the
            // slot type from the device type id.
            var device = graph.GetDevice(slot);
            if (device == null)
            {
                return null;
            }

            return productService.GetSlotType(device.DeviceTypeId, slot);
        }

        /// <summary>
        /// Setzt die Voreigenschaften richtig.
        /// </summary>
        /// <param name="imageType">Welcher ImageType wird verwendet.</param>
        /// <param name="inputArticles">Welche Artikel sind gegeben?</param>
        /// <returns>Liefert die korrekte Artikelreihenfolge.</returns>
        public static IEnumerable<ArticleViewModel> RepostioningArticles(ImageTypes imageType, ICollection<ArticleViewModel> inputArticles)
        {
            if (imageType != ImageTypes.S7_1500_Unterbus) // Reihenfolge von S7_1500 unterbus wichtig um weiter rechts zu schieben
            {
                // For other image types, the same collection is returned, unchanged and not
                // emptied.
                return inputArticles;
            }

            // ExtractArticles removes matches from inputArticles, so the order of these two calls
            // decides which group claims an article that fits both conditions. Everything left,
            // with or without an Article, is taken as is, so inputArticles is empty afterwards.
            var powerSupplies = ExtractArticles(inputArticles, Dc24VoltNetworkHelper.IsPowerSupply).ToList();
            var redundancyModules = ExtractArticles(inputArticles, Dc24VoltNetworkHelper.IsRedundancyModule).ToList();

            var others = inputArticles.ToList();
            inputArticles.Clear();

            // The result order is: the first power supply, then the redundancy modules, then the
            // second power supply, then all others. For example, PS A, PS B, R(index 2), R(index
            // 1), X becomes A, R1, R2, B, X.
            var result = new List<ArticleViewModel>();

            if (powerSupplies.Count > 0)
            {
                result.Add(powerSupplies[0]);
            }

            if (redundancyModules.Any())
            {
                // OrderBy is stable, so modules with equal or unparseable indices keep their input
                // order.
                result.AddRange(redundancyModules.OrderBy(art =>
                {
                    // We don't care about the return value here. If not successful, the number defaults to 0.
                    int.TryParse(art.Article.GetProperty("SitopRedundanceModuleIndex")?.ToString(), out int number);
                    return number;
                }));
            }

            if (powerSupplies.Count > 1)
            {
                result.Add(powerSupplies[1]);
            }

            if (others.Any())
            {
                result.AddRange(others);
            }

            // More than two power supplies throws. This check runs only after the extractions, so
            // by then inputArticles has already been emptied.
            if (powerSupplies.Count > 2)
            {
                throw new NotImplementedException("This behavior should not occur. The corresponding specification is missing here. " + $"Details: Redundancy has been chosen but there are {powerSupplies.Count} power supplies.");
            }

            return result;
        }

        /// <summary>
        /// Rotationsspezifische Eigenschaften zuweisen.
        /// </summary>
        /// <param name="suitableAreaProperties">Die suitableAreaProperties.</param>
        /// <param name="baseImage">Welches BaseImage.</param>
        /// <param name="image">Welches Image.</param>
        public static void SetRotateImageProperties(IEnumerable<GraphicAreaProperty> suitableAreaProperties, GraphicBaseViewModel baseImage, ArticleViewModel image)
        {
            if (baseImage == null)
            {
                return;
            }

            if (image == null)
            {
                return;
            }

            // These are the same steps as SetStandardImageProperties, but with the axes swapped.
            // Horizontal values are scaled by the base height and vertical values by the base
            // width.
            if (!(suitableAreaProperties is IList<GraphicAreaProperty> areaProperties))
            {
                return;
            }

            // The offsets are set before the Add values, because each Add result subtracts the
            // offset just computed. For example, base width 200, VerticalOffset 0.1 and
            // HorizontalAdd 0.9 give VerticalOffset 20 and GraphicHeight 200 * 0.9 - 20 = 160.
            var tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.HorizontalOffset));

            if (tmpProperty != null)
            {
                image.HorizontalOffset = baseImage.GraphicHeight.GetValueOrDefault() * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture);
            }

            tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.VerticalOffset));

            if (tmpProperty != null)
            {
                image.VerticalOffset = (baseImage.GraphicWidth).GetValueOrDefault() * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture);
            }

            tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.HorizontalAdd));

            if (tmpProperty != null)
            {
                image.GraphicHeight = (baseImage.GraphicWidth * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture)) - image.VerticalOffset;
            }

            tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.VerticalAdd));

            if (tmpProperty != null)
            {
                image.GraphicWidth = (baseImage.GraphicHeight * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture)) - image.HorizontalOffset;
            }

            tmpProperty = areaProperties.FirstOrDefault(item => item.PropertyEnum == AreaPropertyKeys.SlotOrientation);

            if (tmpProperty != null)
            {
                // Enum.Parse is case-sensitive here and throws on a name that SlotOrientations
                // does not define.
                image.SlotOrientation = (SlotOrientations)Enum.Parse(typeof(SlotOrientations), tmpProperty.Value);
            }
        }

        /// <summary>
        /// Setzt die standard Image Eigenschaften richtig.
        /// </summary>
        /// <param name="suitableAreaProperties">Die suitableAreaProperties.</param>
        /// <param name="baseImage">Welches BaseImage.</param>
        /// <param name="image">Welches Image.</param>
        public static void SetStandardArticleImageProperties(IEnumerable<GraphicAreaProperty> suitableAreaProperties, GraphicBaseViewModel baseImage, ArticleViewModel image)
        {
            if (baseImage == null)
            {
                return;
            }

            if (image == null)
            {
                return;
            }

            if (!(suitableAreaProperties is IList<GraphicAreaProperty> areaProperties))
            {
                return;
            }

            // The list is passed on unchanged, so the base size and offsets are set first and the
            // slot orientation after them.
            SetStandardImageProperties(suitableAreaProperties, baseImage, image);

            var tmpProperty = areaProperties.FirstOrDefault(item => item.PropertyEnum == AreaPropertyKeys.SlotOrientation);

            if (tmpProperty != null)
            {
                image.SlotOrientation = (SlotOrientations)Enum.Parse(typeof(SlotOrientations), tmpProperty.Value);
            }
        }

        /// <summary>
        /// Setzt die standard Image Eigenschaften richtig.
        /// </summary>
        /// <param name="suitableAreaProperties">Die suitableAreaProperties.</param>
        /// <param name="baseImage">Welches BaseImage.</param>
        /// <param name="image">Welches Image.</param>
        public static void SetStandardImageProperties(IEnumerable<GraphicAreaProperty> suitableAreaProperties, GraphicBaseViewModel baseImage, GraphicBaseViewModel image)
        {
            if (baseImage == null)
            {
                return;
            }

            if (image == null)
            {
                return;
            }

            // Properties that are not an IList leave the image untouched. A key that is missing
            // leaves its image value as it was.
            if (!(suitableAreaProperties is IList<GraphicAreaProperty> areaProperties))
            {
                return;
            }

            // Values are fractions parsed with the invariant culture, so "0.1" means a tenth in
            // any locale. Offsets use GetValueOrDefault and become 0 when the base size is null.
            var tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.HorizontalOffset));

            if (tmpProperty != null)
            {
                image.HorizontalOffset = baseImage.GraphicWidth.GetValueOrDefault() * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture);
            }

            tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.VerticalOffset));

            if (tmpProperty != null)
            {
                image.VerticalOffset = (baseImage.GraphicHeight).GetValueOrDefault() * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture);
            }

            // The Add results use the nullable base size directly, so a null base height or width
            // makes the image's height or width null. For example, base width 200,
            // HorizontalOffset 0.1 and VerticalAdd 0.9 give an offset of 20 and a width of 200 *
            // 0.9 - 20 = 160.
            tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.HorizontalAdd));

            if (tmpProperty != null)
            {
                image.GraphicHeight = (baseImage.GraphicHeight * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture)) - image.VerticalOffset;
            }

            tmpProperty = areaProperties.FirstOrDefault(item => (item.PropertyEnum == AreaPropertyKeys.VerticalAdd));

            if (tmpProperty != null)
            {
                image.GraphicWidth = (baseImage.GraphicWidth * Convert.ToDouble(tmpProperty.Value, CultureInfo.InvariantCulture)) - image.HorizontalOffset;
            }
        }
    }
}
