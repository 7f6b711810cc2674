/*
 * Works out how much canvas each network device takes up, separately for each image type. Sizes
 * are stored on the Device itself, in the width and height properties for that image type.
 * GetDeviceSize returns a stored size when present; otherwise it measures the device's graphic,
 * turns it into a padded cell size and writes it back. As a result, later calls and
 * GetAllOccupiedAreas reuse that first measurement. Graphic presenters are created by
 * GraphicPresenterFactory, with the product service obtained from the service locator.
 */
using Cyravex.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Helper
{
    public static class NetworkConfiguratorPlacementHelper
    {
        /// <summary>
        /// Turns the graphic's natural size into a canvas cell. The image is scaled to a height of
        /// 100, the width is kept at 60 or more, and then 60 is added to the width and 100 to the
        /// height for label space, plus 29.5 more in height for Logical images. For example, a
        /// 200x400 image scales to 50x100, is clamped to 60x100 and ends as 120x200, or 120x229.5
        /// if Logical.
        /// </summary>
        private static Size CalculateDeviceSize(Device device, ISolutionGraph solutionGraph, ImageTypes imageType)
        {
            var graphicPresenter = GetGraphicPresenter(device, solutionGraph, imageType);
            // With no presenter, the unscaled 60x100 default is returned as is, without the
            // padding added below.
            if (graphicPresenter is null)
            {
                //Default-Größe
                return new Size(60, 100);
            }

            Size deviceSize;

            // Precalculated graphics report their own total size, so no image export is needed for
            // them.
            if (graphicPresenter is PreCalculatedGraphicViewModel calcGraphicViewModel)
            {
                //bei Lichtkuppel(Duodyn)!
                //Session ist leer, da es noch nachcalculiert ist. Breite vom ViewModel
                //ist die tatsächliche Breite für die Visualisierung.
                deviceSize = new Size(calcGraphicViewModel.TotalWidth, calcGraphicViewModel.TotalHeight);
            }
            else
            {
                // At 96 dpi, a WPF BitmapSource's Width and Height in device-independent units
                // equal its pixel dimensions.
                if (graphicPresenter.ExportImage(ImageEncoders.PNG, ImageExportFormats.BMP, 96) is not BitmapSource
                    source)
                {
                    throw new NetworkConfiguratorException("bitmapSource not found");
                }

                deviceSize = new Size(source.Width, source.Height);
            }

            // The scaling factor keeps the aspect ratio. For example, a 300x150 image gets the
            // factor 2/3 and becomes 200x100 before padding.
            var scalingFactor = 100 / deviceSize.Height;
            deviceSize.Height = 100; //Pro Gerät wird eine Höhe von max. 100 festgelegt.
            deviceSize.Width = deviceSize.Width * scalingFactor;

            if (deviceSize.Width < 60)
            {
                //Pro Gerät wird eine Breite von min. 60 festgelegt
                deviceSize.Width = 60;
            }

            //Für die Bezeichnung unter dem Gerät auf der Zeichenfläche wird der Höhenwert vergrößert
            //Breite wird auch vergrößert, da alle Geräte bei der algor. Platzierung immer um eine Zelle versetzt sind.
            deviceSize.Width += 60;
            deviceSize.Height += 100;

            if (imageType == ImageTypes.Logical)
            {
                deviceSize.Height += 29.5;
            }

            return deviceSize;
        }

        /// <summary>
        /// Builds the area of every device whose placement is marked as placed and has both X and
        /// Y, with the rectangle starting at that point. Sizes are computed through GetDeviceSize,
        /// so calling this also stores sizes on devices that had none.
        /// </summary>
        public static Dictionary<Device, Rect> GetAllOccupiedAreas(
            ISolutionGraph solutionGraph,
            Func<Device, NetworkPlacement> networkPlacementSelector,
            ImageTypes imageType
        )
        {
            var devices = solutionGraph.GetIdentifiables<Device>().ToList();
            var result = new Dictionary<Device, Rect>();

            foreach (var device in devices)
            {
                var placement = networkPlacementSelector(device);
                if (!placement.IsPlaced || placement.X.HasValue == false || placement.Y.HasValue == false)
                {
                    continue;
                }

                var deviceSize = GetDeviceSize(device, solutionGraph, imageType);
                result.Add(device, new Rect(placement.X!.Value, placement.Y!.Value, deviceSize.Width, deviceSize.Height)
                );
            }

            return result;
        }

        /// <summary>
        /// Reads the size stored for this image type, and calculates and stores it on the device
        /// only when it is missing. An image type other than Logical, Physical or Dc24Volt throws
        /// when the stored size is read.
        /// </summary>
        public static Size GetDeviceSize(Device device, ISolutionGraph solutionGraph, ImageTypes imageType)
        {
            var optionalSize = GetPersistedDeviceSize(device, imageType);

            if (optionalSize == null)
            {
                optionalSize = CalculateDeviceSize(device, solutionGraph, imageType);
                PersistDeviceSize(device, imageType, optionalSize.Value);
            }

            return optionalSize.Value;
        }

        /// <summary>
        /// Always builds the presenter with ImageTypes.Default. It tries the article object first
        /// and, if that gives no presenter or an empty one, disposes it and retries by the
        /// article's MLFB. A non-empty fallback device type is used as the fallback identifier for
        /// the retry.
        /// </summary>
        public static IGraphicPresenterArea GetGraphicPresenter(
            Article article,
            string fallbackDeviceType,
            ISolutionGraph solutionGraph
        )
        {
            if (null == article)
            {
                return null;
            }

            var productService = ServiceLocator.Current.GetInstance<IProductService>();

            var graphicMetaInfos = new GraphicMetaInfos(solutionGraph, productService, ImageTypes.Default);

            var graphicPresenter =
                GraphicPresenterFactory.GetGraphicPresenter(article, graphicMetaInfos, false);

            if (graphicPresenter != null && !graphicPresenter.IsEmptyGraphic)
            {
                return graphicPresenter.IsEmptyGraphic ? null : graphicPresenter;
            }

            graphicPresenter?.Dispose();

            if (!string.IsNullOrEmpty(fallbackDeviceType))
            {
                graphicMetaInfos.FallbackIdentifier = fallbackDeviceType;
            }

            graphicPresenter =
                GraphicPresenterFactory.GetGraphicPresenter(article.Mlfb, graphicMetaInfos, false);

            return !graphicPresenter.IsEmptyGraphic ? graphicPresenter : null;
        }

        /// <summary>
        /// Uses the device's own DeviceTypeId as fallback identifier and the requested image type.
        /// Unlike the article overload, this one does not filter out empty graphics.
        /// </summary>
        public static IGraphicPresenterArea GetGraphicPresenter(
            Device device,
            ISolutionGraph solutionGraph,
            ImageTypes imageType
        )
        {
            if (null == device)
            {
                return null;
            }

            var productService = ServiceLocator.Current.GetInstance<IProductService>();

            var graphicMetaInfos = new GraphicMetaInfos(solutionGraph, productService, imageType)
            {
                FallbackIdentifier = device.DeviceTypeId
            };

            return GraphicPresenterFactory.GetGraphicPresenter(device, graphicMetaInfos, false);
        }

        /// <summary>
        /// Each case returns a size only when both width and height are stored. A known type with
        /// incomplete values falls through to default and returns null, so the size is
        /// recalculated.
        /// </summary>
        private static Size? GetPersistedDeviceSize(Device device, ImageTypes imageType)
        {
            switch (imageType)
            {
                case ImageTypes.Logical when
                    device.LogicalNetworkProperties.Width.HasValue && device.LogicalNetworkProperties.Height.HasValue:
                    return new Size(device.LogicalNetworkProperties.Width.Value,
                        device.LogicalNetworkProperties.Height.Value);
                case ImageTypes.Physical when
                    device.PhysicalNetworkProperties.Width.HasValue && device.PhysicalNetworkProperties.Height.HasValue:
                    return new Size(device.PhysicalNetworkProperties.Width.Value,
                        device.PhysicalNetworkProperties.Height.Value);
                case ImageTypes.Dc24Volt when device.Dc24VoltProperties.Width.HasValue &&
                                              device.Dc24VoltProperties.Height.HasValue:
                    return new Size(device.Dc24VoltProperties.Width.Value, device.Dc24VoltProperties.Height.Value);
                default:
                    // Only image types outside the three supported ones reach the exception.
                    // Supported types with missing values just break out and return null.
                    if (imageType is not (ImageTypes.Logical or ImageTypes.Physical or ImageTypes.Dc24Volt))
                    {
                        throw new NetworkConfiguratorException("unknown imageType");
                    }

                    break;
            }

            return null;
        }

        /// <summary>
        /// Writes to the same property pair that GetPersistedDeviceSize reads for this image type,
        /// so the next GetDeviceSize call returns this value.
        /// </summary>
        private static void PersistDeviceSize(Device device, ImageTypes imageType, Size size)
        {
            switch (imageType)
            {
                case ImageTypes.Logical:
                    device.LogicalNetworkProperties.Width = size.Width;
                    device.LogicalNetworkProperties.Height = size.Height;
                    break;
                case ImageTypes.Physical:
                    device.PhysicalNetworkProperties.Width = size.Width;
                    device.PhysicalNetworkProperties.Height = size.Height;
                    break;
                case ImageTypes.Dc24Volt:
                    device.Dc24VoltProperties.Width = size.Width;
                    device.Dc24VoltProperties.Height = size.Height;
                    break;
                default:
                    throw new NetworkConfiguratorException("unknown imageType");
            }
        }
    }
}
