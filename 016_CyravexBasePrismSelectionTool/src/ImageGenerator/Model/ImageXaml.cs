/*
 * Holds one article image, either as loaded XAML or as an image file path, together with the
 * renderer customize properties that scale it. ImageScaleFactor turns those properties into a
 * display scale. Reset, which Dispose also calls, drops the XAML and the properties but keeps the
 * path.
 */
namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    public class ImageXaml : IDisposable, ICloneable
    {
        public const double DefaultScaleFactor = 0.5;

        public ImageXaml(XElement? xamlContent, string? imagePath)
        {
            XamlContent = xamlContent;
            ImagePath = imagePath;
        }

        /// <summary>
        /// The clone refers to the same XElement and the same customize property sequence as the
        /// source; resetting either one afterwards clears only that instance's references.
        /// </summary>
        public object Clone()
        {
            return new ImageXaml(XamlContent, ImagePath)
                   {
                       CustomizeProperties = CustomizeProperties
                   };
        }

        public IEnumerable<Cyravex.Base.Windows.SelectionTool.Controls.Xaml.XamlRendererCustomizeProperty>? CustomizeProperties { get; set; }

        public void Dispose()
        {
            Reset();
        }

        public string? ImagePath { get; set; }

        /// <summary>
        /// Gets the scalefactor of the xaml to use it as image.
        /// </summary>
        public double ImageScaleFactor
        {
            get
            {
                if (XamlContent == null || CustomizeProperties == null)
                {
                    return DefaultScaleFactor;
                }

                // Takes the first BaseXamlScaleFactor value and halves it, so "2" gives 1.0. With
                // no such entry, the fallback 1.0 gives 0.5, the same result as missing XAML or a
                // null property list.
                return CustomizeProperties
                       .Where(xamlRendererCustomizeProperty => xamlRendererCustomizeProperty.PropertyName == "BaseXamlScaleFactor")
                       .Select(xamlRendererCustomizeProperty => Convert.ToDouble(xamlRendererCustomizeProperty.PropertyValue, CultureInfo.InvariantCulture))
                       .DefaultIfEmpty(1.0)
                       .First() * DefaultScaleFactor;
            }
        }

        public void Reset()
        {
            XamlContent = null;
            CustomizeProperties = null;
        }

        public XElement? XamlContent { get; set; }
    }
}
