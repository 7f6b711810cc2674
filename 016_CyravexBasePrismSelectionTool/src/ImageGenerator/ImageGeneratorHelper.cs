/*
 * Builds XAML image data for an article. GetXamlImage asks the product service for the article's
 * image properties and loads the base XAML named by a key. It then pairs that XAML with the
 * customize properties from GetXamlCustomizeProperties and, when a device type is given, runs them
 * through CustomizeByDeviceType, which swaps in a fixed BaseXamlScaleFactor value.
 * GetPotentialDistributionXamlScaleFactor reads a separate scale entry from an existing property
 * list. The class holds no state, so each call queries the product service again.
 */
namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Base.Windows.SelectionTool.Controls.Xaml;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Collections.Generic;

    public static class ImageGeneratorHelper
    {
        /// <summary>
        /// Fallback returned by GetPotentialDistributionXamlScaleFactor; ImageXaml has its own
        /// DefaultScaleFactor of 0.5, which is a separate constant.
        /// </summary>
        public const double DefaultScaleFactor = 1.0;

        private const string PotentialDistributionXamlScalefactor = "PotentialDistributionXamlScaleFactor";

        /// <summary>
        /// Always returns a new list, never the input and never null. Null properties or an empty
        /// device type give an empty list. An unknown device type, or a list without a
        /// BaseXamlScaleFactor entry, gives an unchanged copy. A listed device type gives a copy in
        /// which that entry is replaced.
        /// </summary>
        private static IEnumerable<XamlRendererCustomizeProperty> CustomizeByDeviceType(IEnumerable<XamlRendererCustomizeProperty> xamlProperties, string deviceType)
        {
            if (xamlProperties == null)
            {
                return new List<XamlRendererCustomizeProperty>();
            }

            if (string.IsNullOrEmpty(deviceType))
            {
                return new List<XamlRendererCustomizeProperty>();
            }

            var customizedXamlProperties = xamlProperties.ToList();
            // Only the first entry with this name is found and replaced.
            var baseXamlScaleFactorProperty = customizedXamlProperties.FirstOrDefault(item => item.PropertyName == "BaseXamlScaleFactor");

            XamlRendererCustomizeProperty? scaledXaml = null;

            switch (deviceType)
            {
                case "S7_300":
                case "ET200_M":
                    {
                        if (baseXamlScaleFactorProperty == null)
                        {
                            return customizedXamlProperties;
                        }

                        // The new entry keeps the old attribute and property name and changes only
                        // the value; because it is added after the old one is removed, it sits at
                        // the end of the list rather than in the old position.
                        scaledXaml = new XamlRendererCustomizeProperty(baseXamlScaleFactorProperty.Attribute, baseXamlScaleFactorProperty.PropertyName, "1.563");
                        customizedXamlProperties.Remove(baseXamlScaleFactorProperty);
                        customizedXamlProperties.Add(scaledXaml);
                        return customizedXamlProperties;
                    }

                case "LOGO8":
                    {
                        if (baseXamlScaleFactorProperty == null)
                        {
                            return customizedXamlProperties;
                        }

                        scaledXaml = new XamlRendererCustomizeProperty(baseXamlScaleFactorProperty.Attribute, baseXamlScaleFactorProperty.PropertyName, "5.246");
                        customizedXamlProperties.Remove(baseXamlScaleFactorProperty);
                        customizedXamlProperties.Add(scaledXaml);
                        return customizedXamlProperties;
                    }

                case "S7_1200":
                    {
                        if (baseXamlScaleFactorProperty == null)
                        {
                            return customizedXamlProperties;
                        }

                        scaledXaml = new XamlRendererCustomizeProperty(baseXamlScaleFactorProperty.Attribute, baseXamlScaleFactorProperty.PropertyName, "5.829");
                        customizedXamlProperties.Remove(baseXamlScaleFactorProperty);
                        customizedXamlProperties.Add(scaledXaml);
                        return customizedXamlProperties;
                    }

                case "ET200_PRO":
                    {
                        if (baseXamlScaleFactorProperty == null)
                        {
                            return customizedXamlProperties;
                        }

                        scaledXaml = new XamlRendererCustomizeProperty(baseXamlScaleFactorProperty.Attribute, baseXamlScaleFactorProperty.PropertyName, "1.4");
                        customizedXamlProperties.Remove(baseXamlScaleFactorProperty);
                        customizedXamlProperties.Add(scaledXaml);
                        return customizedXamlProperties;
                    }

                // Device types without a case keep the scale factor the product service supplied.
                default:
                        return customizedXamlProperties;
            }
        }

        public static double GetPotentialDistributionXamlScaleFactor(IEnumerable<XamlRendererCustomizeProperty> customizeProperties)
        {
            if (customizeProperties == null)
            {
                return DefaultScaleFactor;
            }

            var property = customizeProperties.FirstOrDefault(cp => cp.PropertyName == PotentialDistributionXamlScalefactor);

            var stringValue = property?.PropertyValue;

            if (stringValue != null)
            {
                return Convert.ToDouble(stringValue, System.Globalization.CultureInfo.InvariantCulture);
            }

            return DefaultScaleFactor;
        }

        /// <summary>
        /// Returns the <see cref="XamlRendererCustomizeProperty"/>s of an article. 
        /// </summary>
        /// <param name="mlfb">MLFB of an article.</param>
        /// <param name="productService">Product service.</param>
        /// <returns><see cref="XamlRendererCustomizeProperty"/>s of the article.</returns>
        public static IEnumerable<XamlRendererCustomizeProperty>? GetXamlCustomizeProperties(string mlfb, IProductService productService)
        {
            // Null, empty and whitespace-only values such as "  " are all rejected with
            // ArgumentNullException.
            if (string.IsNullOrEmpty(mlfb) || string.IsNullOrWhiteSpace(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            var productProperties = productService.GetArticleImageCustomizeProperties(mlfb);
            
            if (productProperties == null)
            {
                return null;
            }
            
            // Each tuple maps by position: Item1 becomes the attribute, Item2 the property name
            // and Item3 the value, the same order CustomizeByDeviceType uses for replacements.
            // ToList fixes the result, so enumerating it again does not rerun the projection.
            return productProperties.Select(tuple => new XamlRendererCustomizeProperty(tuple.Item1, tuple.Item2, tuple.Item3)).ToList();
        }

        /// <summary>
        /// Gets the <see cref="XamlRendererCustomizeProperty"/> and xml content of an article.
        /// </summary>
        /// <param name="mlfb">Article MLFB.</param>
        /// <param name="productService">Product service.</param>
        /// <param name="baseXamlKey">Key for base xaml of the model.</param>
        /// <param name="deviceType">Device type enum string.</param>
        /// <returns><see cref="Model.ImageXaml"/> of an article.</returns>
        /// <exception cref="ArgumentNullException">Throws if mlfb, productService or baseXamlKey are null.</exception>
        public static Model.ImageXaml? GetXamlImage(string mlfb, IProductService productService, string baseXamlKey, string? deviceType = null)
        {
            // Only null and empty are checked here; a whitespace mlfb passes, reaches the product
            // service, and then throws from GetXamlCustomizeProperties.
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            if (string.IsNullOrEmpty(baseXamlKey))
            {
                throw new ArgumentNullException(nameof(baseXamlKey));
            }

            var marketingProperties = productService.GetArticleImageProperties(mlfb, null, null);

            // A null value under baseXamlKey means no image is produced; otherwise XElement.Load
            // treats the value as a file path or URI and reads the XAML from there.
            if (marketingProperties.GetKeyValue(baseXamlKey) == null)
            {
                return null;
            }

            var xamlContent = System.Xml.Linq.XElement.Load(marketingProperties.GetKeyValue(baseXamlKey));
            var properties = GetXamlCustomizeProperties(mlfb, productService);

            // Without a device type the properties stay exactly as the service returned them,
            // possibly null; with one they always become a non-null list.
            if (!string.IsNullOrEmpty(deviceType))
            {
                properties = CustomizeByDeviceType(properties, deviceType);
            }

            var imageXaml = new Model.ImageXaml(xamlContent, null)
            {
                CustomizeProperties = properties
            };

            return imageXaml;
        }
    }
}
