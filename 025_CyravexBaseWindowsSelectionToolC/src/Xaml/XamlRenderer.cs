/*
 * Renders an XElement tree of XAML-like markup straight onto a WPF DrawingContext as draw objects,
 * without building real controls. On each render it either replays draw steps cached for the same
 * content and customize properties, or runs a filter visitor and then a render visitor over the
 * content. The public Create methods each turn one element into a draw object, draw it at once and
 * append it to DrawActions, which is then stored in the cache. Every Create method resolves the
 * element's values through ReadAttributeNamesAndValues: its own attributes with ancestor Canvas
 * offsets added, then style defaults, then caller overrides matched by element Name. A right click
 * hit-tests Areas to pick a context menu, and XamlContentScaleFactor is applied as a layout
 * transform after drawing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;
using Cyravex.Collections.Generic;
using Cyravex.Text;
using Cyravex.Windows.Controls.ContextMenu;
using System;
using Cyravex.Windows.Converters;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml 
{
    /// <summary>
    /// Control that draws the XElement in XamlContent itself in OnRender. DrawActions and Areas are
    /// per-instance state filled during a render pass, while cached steps and styles are reached
    /// through XamlRendererCache and XamlRendererStyles.GetInstance().
    /// </summary>
    public class XamlRenderer : Control
    {
        /// <summary>
        /// Dependency property identifiers, assigned in the static constructor. All except
        /// XamlContextMenu are registered with AffectsRender, so setting a new value schedules
        /// OnRender again.
        /// </summary>
        public static readonly DependencyProperty ShowOriginalProperty;
        /// <summary>
        /// Holds the root XElement to draw; its Width and Height attributes also size the control
        /// in SetBaseProperties.
        /// </summary>
        public static readonly DependencyProperty XamlContentProperty;
        /// <summary>
        /// Uniform scale applied as LayoutTransform after drawing; defaults to 1.0.
        /// </summary>
        public static readonly DependencyProperty XamlContentScaleFactorProperty;
        /// <summary>
        /// Overrides matched by element Name; also part of the cache key together with XamlContent.
        /// </summary>
        public static readonly DependencyProperty XamlContentCustomizePropertiesProperty;
        /// <summary>
        /// Control-wide menu items, used on right click only when no action area under the pointer
        /// supplies its own.
        /// </summary>
        public static readonly DependencyProperty XamlContextMenuProperty;
        /// <summary>
        /// Action contexts handed to every DrawActionRectangle, both when it is created and when it
        /// is replayed from the cache.
        /// </summary>
        public static readonly DependencyProperty XamlAreasContextsProperty;

        /// <summary>
        /// Shared by reference with every DrawActionRectangle created or replayed here, and read by
        /// GetXamlRendererArea for hit testing on right click.
        /// </summary>
        private IList<XamlRendererArea> _areas = new List<XamlRendererArea>();
        /// <summary>
        /// Draw objects recorded by the Create methods during an uncached pass; OnRender clears it
        /// first and hands it to the cache afterwards.
        /// </summary>
        private IList<IDrawObject> _drawActions;

        /// <summary>
        /// Keys compared against attribute local names and used as dictionary keys for drawing
        /// parameters. Attached names such as Canvas.Left stay whole because a dot is legal in an
        /// XML local name. X is lowercase so it matches the prefix declaration xmlns:x, whose local
        /// name is x, while Xmlns matches a default namespace declaration.
        /// </summary>
        public struct AttributeKeys
        {
            public const string Angle = "Angle";
            public const string Background = "Background";
            public const string BorderBrush = "BorderBrush";
            public const string BorderThickness = "BorderThickness";
            public const string CanvasHeight = "Canvas.Height";
            public const string CanvasLeft = "Canvas.Left";
            public const string CanvasTop = "Canvas.Top";
            public const string CanvasWidth = "Canvas.Width";
            public const string Content = "Content";
            public const string Data = "Data";
            public const string Fill = "Fill";
            public const string FontFamily = "FontFamily";
            public const string FontSize = "FontSize";
            public const string FontStyle = "FontStyle";
            public const string FontWeight = "FontWeight";
            public const string Foreground = "Foreground";
            public const string Height = "Height";
            public const string HorizontalAlignment = "HorizontalAlignment";
            public const string HorizontalContentAlignment = "HorizontalContentAlignment";
            public const string Key = "Key";
            public const string Margin = "Margin";
            public const string Name = "Name";
            public const string Orientation = "Orientation";
            public const string Padding = "Padding";
            public const string Points = "Points";
            public const string Property = "Property";
            public const string RenderTransformOrigin = "RenderTransformOrigin";
            public const string Source = "Source";
            public const string Stretch = "Stretch";
            public const string Stroke = "Stroke";
            public const string StrokeDashArray = "StrokeDashArray";
            public const string StrokeEndLineCap = "StrokeEndLineCap";
            public const string StrokeLineJoin = "StrokeLineJoin";
            public const string StrokeThickness = "StrokeThickness";
            public const string Style = "Style";
            public const string Tag = "Tag";
            public const string Value = "Value";
            public const string VerticalAlignment = "VerticalAlignment";
            public const string VerticalContentAlignment = "VerticalContentAlignment";
            public const string Width = "Width";
            public const string X = "x";
            public const string X1 = "X1";
            public const string X2 = "X2";
            public const string Xmlns = "xmlns";
            public const string Y1 = "Y1";
            public const string Y2 = "Y2";
        }

        /// <summary>
        /// Local names of the supported markup elements; inside this class only RotateTransform is
        /// looked up, by CreateLabel.
        /// </summary>
        public struct ElementNames
        {
            public const string Border = "Border";
            public const string Canvas = "Canvas";
            public const string CanvasRenderTransform = "Canvas.RenderTransform";
            public const string CanvasResources = "Canvas.Resources";
            public const string Ellipse = "Ellipse";
            public const string Image = "Image";
            public const string Label = "Label";
            public const string Line = "Line";
            public const string MatrixTransform = "MatrixTransform";
            public const string Path = "Path";
            public const string Polygon = "Polygon";
            public const string Rectangle = "Rectangle";
            public const string ResourceDictionary = "ResourceDictionary";
            public const string RotateTransform = "RotateTransform";
            public const string ResourceDictionaryMergedDictionaries = "ResourceDictionary.MergedDictionaries";
            public const string TransformGroup = "TransformGroup";
            public const string TranslateTransform = "TranslateTransform";
            public const string StackPanel = "StackPanel";
            public const string StackPanelResources = "StackPanel.Resources";
        }

        public struct AttributeValues
        {
            public const string AlwaysVisible = "AlwaysVisible";
        }

        /// <summary>
        /// Recreates the list if the field is ever null, so callers always get a list. The same
        /// instance is passed to draw objects, so they see entries added to it later.
        /// </summary>
        protected IList<XamlRendererArea> Areas => _areas ??= new List<XamlRendererArea>();

        /// <summary>
        /// Created on first use; Create methods append here and OnRender clears it before an
        /// uncached render.
        /// </summary>
        protected IList<IDrawObject> DrawActions => _drawActions ??= new List<IDrawObject>();

        /// <summary>
        /// Registers the properties and overrides the default style key so that a theme style keyed
        /// by the XamlRenderer type applies. Defaults are ShowOriginal false, scale 1.0 and null
        /// for the others.
        /// </summary>
        static XamlRenderer()
        {
            ShowOriginalProperty = DependencyProperty.Register("ShowOriginal", typeof(bool), typeof(XamlRenderer), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
            XamlContentProperty = DependencyProperty.Register("XamlContent", typeof(XElement), typeof(XamlRenderer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            XamlContentScaleFactorProperty=  DependencyProperty.Register("XamlContentScaleFactor", typeof(double), typeof(XamlRenderer), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));
            XamlContentCustomizePropertiesProperty =  DependencyProperty.Register("XamlContentCustomizeProperties", typeof(IEnumerable<XamlRendererCustomizeProperty>), typeof(XamlRenderer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            XamlContextMenuProperty = DependencyProperty.Register("XamlContextMenu", typeof(IEnumerable<ContextMenuItem>), typeof(XamlRenderer), new FrameworkPropertyMetadata(null));
            XamlAreasContextsProperty = DependencyProperty.Register("XamlAreasContexts", typeof(IEnumerable<IActionXamlRenderer>), typeof(XamlRenderer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamlRenderer), new FrameworkPropertyMetadata(typeof(XamlRenderer)));
        }

        /// <summary>
        /// When true, OnRender skips both the cache lookup and the cache store, and the filter
        /// visitor runs with ShowAll set.
        /// </summary>
        public bool ShowOriginal
        {
            get => (bool) GetValue(ShowOriginalProperty);
            set => SetValue(ShowOriginalProperty, value);
        }

        public IEnumerable<IActionXamlRenderer> XamlAreasContexts
        {
            get => (IEnumerable<IActionXamlRenderer>)GetValue(XamlAreasContextsProperty); 
            set => SetValue(XamlAreasContextsProperty, value);
        }

        public XElement XamlContent
        {
            get => (XElement) GetValue(XamlContentProperty); 
            set => SetValue(XamlContentProperty, value);
        }

        /// <summary>
        /// Applied last in ReadAttributeNamesAndValues, so these values beat both attributes and
        /// styles.
        /// </summary>
        public IEnumerable<XamlRendererCustomizeProperty> XamlContentCustomizeProperties
        {
            get => (IEnumerable<XamlRendererCustomizeProperty>)GetValue(XamlContentCustomizePropertiesProperty); 
            set => SetValue(XamlContentCustomizePropertiesProperty, value);
        }

        /// <summary>
        /// Read only in SetScaleTransformation after drawing, so it scales the laid-out control
        /// rather than the drawn coordinates.
        /// </summary>
        public double XamlContentScaleFactor
        {
            get => (double)GetValue(XamlContentScaleFactorProperty);
            set => SetValue(XamlContentScaleFactorProperty, value);
        }

        /// <summary>
        /// Not registered with AffectsRender because it is read only when a right click happens.
        /// </summary>
        public IEnumerable<ContextMenuItem> XamlContextMenu
        {
            get => (IEnumerable<ContextMenuItem>)GetValue(XamlContextMenuProperty);
            set => SetValue(XamlContextMenuProperty, value);
        }

        /// <summary>
        /// Empties XamlRendererCache, so any following OnRender that would have hit it runs the
        /// filter and render visitors again.
        /// </summary>
        public static void CleanCache()
        {
            XamlRendererCache.ClearCache();
        }

        /// <summary>
        /// Draws a Border as a filled, outlined rectangle. The outline comes from BorderBrush and
        /// BorderThickness, unlike CreateCanvas, which reads Stroke and StrokeThickness.
        /// Canvas.Left and Canvas.Top already include ancestor offsets from CustomizeWitAttributes.
        /// Like the other Create methods, it draws immediately and records the draw object so a
        /// later OnRender can replay it from the cache.
        /// </summary>
        public void CreateBorder(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            var rec = new DrawRectangle
            {
                CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Background)),
                LineColor = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.BorderBrush)),
                LineThickness = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.BorderThickness))
            };
            // Drawing first and then recording keeps DrawActions in drawing order, which is the
            // order a cache replay follows.
            rec.Draw(drawingContext);
            DrawActions.Add(rec);
        }

        /// <summary>
        /// Draws a Canvas as a rectangle with a Background fill and a Stroke outline. Nested
        /// children are not drawn here; an element whose parent chain includes this one gets this
        /// element's Canvas.Left and Canvas.Top added through GetParentCanvasLeft and
        /// GetParentCanvasTop.
        /// </summary>
        public void CreateCanvas(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            var rec = new DrawRectangle
            {
                CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Background)),
                LineColor = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Stroke)),
                LineThickness = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.StrokeThickness))
            };
            rec.Draw(drawingContext);
            DrawActions.Add(rec);
        }

        /// <summary>
        /// Placeholder shown in the designer instead of content: a fixed 30 by 100 gray block at
        /// the origin.
        /// </summary>
        private void CreateDesignModeRectangle(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.Gray, new Pen(Brushes.Gray, 1), new Rect(0, 0, 30, 100));
        }

        /// <summary>
        /// Converts the box given by Canvas.Left, Canvas.Top, Width and Height into the center and
        /// radii that DrawEllipse takes. Example: Left 10, Top 5, Width 40 and Height 20 give radii
        /// 20 and 10 and center (30, 15). Fill and outline come from Fill, Stroke and
        /// StrokeThickness.
        /// </summary>
        public void CreateEllipse(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);
            var radiusWidth = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)) / 2;
            var radiusHeigth = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)) / 2;
            var centerPoint = new Point(XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)) + radiusWidth, XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)) + radiusHeigth);
            var ellipse = new DrawEllipse
            {
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Fill)),
                LineColor = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Stroke)),
                LineThickness = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.StrokeThickness)),
                CenterPoint = centerPoint,
                RadiusWidth = radiusWidth,
                RadiusHeight = radiusHeigth
            };
            ellipse.Draw(drawingContext);
            DrawActions.Add(ellipse);
        }

        /// <summary>
        /// Builds the text for CreateLabel and also returns its outline geometry, built at the
        /// origin, whose Bounds tell how far the glyphs sit from that origin. Foreground is
        /// converted directly with BrushConverter, so it must be a brush string WPF can parse.
        /// </summary>
        private FormattedText CreateFormattetText(Dictionary<string, string> drawingParameter, string content, out Geometry geo1)
        {
            var fontName = drawingParameter.GetKeyValue(AttributeKeys.FontFamily);
            // A missing or empty FontFamily falls back to a fixed font name.
            if (string.IsNullOrEmpty(fontName))
            {
                fontName = "XOUMEG S57";
            }

            // Text is laid out in the current culture, left to right, with this control's DPI
            // scale so glyph sizes match the monitor it is shown on.
            var formattedText = new FormattedText(
                content ?? string.Empty,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontName),
                XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.FontSize)),
                (Brush)new BrushConverter().ConvertFrom(drawingParameter.GetKeyValue(AttributeKeys.Foreground))!,
                VisualTreeHelper.GetDpi(this).PixelsPerDip
            );

            // FontWeight is applied only when it is non-empty and the converter returns a value;
            // otherwise the typeface's default weight stays.
            if (!string.IsNullOrEmpty(drawingParameter.GetKeyValue(AttributeKeys.FontWeight)))
            {
                var convertedObj = new FontWeightConverter().ConvertFromString(drawingParameter.GetKeyValue(AttributeKeys.FontWeight));
                if (convertedObj != null)
                {
                    formattedText.SetFontWeight((FontWeight)convertedObj);
                }
            }

            // The style is always set to Normal, so a FontStyle value collected from attributes or
            // styles has no effect on the text.
            formattedText.SetFontStyle(FontStyles.Normal);
            // The geometry is built at point (0, 0) so its Bounds are offsets from the text
            // origin; CreateLabel uses them to shift the text.
            geo1 = formattedText.BuildGeometry(new Point(0, 0));

            return formattedText;
        }

        /// <summary>
        /// Draws an image file from an ArticleGraphics folder resolved against the directory of the
        /// executing assembly. When Source is missing or the file does not exist, a transparent
        /// rectangle with the element's bounds is drawn and recorded instead, so the element still
        /// yields one draw object.
        /// </summary>
        public void CreateImage(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            // The directory of the assembly containing this code, not the working directory, is
            // the base for the image lookup.
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            if (string.IsNullOrEmpty(drawingParameter.GetKeyValue(AttributeKeys.Source)))
            {
                var dummyRect = new DrawRectangle
                {
                    CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                    CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                    Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                    Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                    Background = Brushes.Transparent,
                    LineColor = Brushes.Transparent,
                    LineThickness = 0.0
                };
                dummyRect.Draw(drawingContext);
                DrawActions.Add(dummyRect);

                return;
            }

            // The absolute URI is built by plain string concatenation of that directory, a
            // relative folder segment and Source; its LocalPath is what File.Exists checks.
            var imageUri = new Uri(path + @".\ArticleGraphics\" + drawingParameter.GetKeyValue(AttributeKeys.Source), UriKind.Absolute);
            if (!File.Exists(imageUri.LocalPath))
            {
                var dummyRect = new DrawRectangle
                {
                    CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                    CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                    Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                    Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                    Background = Brushes.Transparent,
                    LineColor = Brushes.Transparent,
                    LineThickness = 0.0
                };
                dummyRect.Draw(drawingContext);
                DrawActions.Add(dummyRect);

                return;
            }

            // Position and size come from the same keys as the placeholders; Stretch is parsed
            // from the Stretch attribute.
            var image = new DrawImage
            {
                CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                ImageUri = imageUri,
                Stretch = XamlRendererConverters.ConvertStringInStretch(drawingParameter.GetKeyValue(AttributeKeys.Stretch))
            };
            image.Draw(drawingContext);
            DrawActions.Add(image);
        }
        
        /// <summary>
        /// Draws a Label's Content as text at Canvas.Left and Canvas.Top, optionally rotated. Only
        /// direct child elements named RotateTransform are examined, and the rotation pivots on the
        /// label's own position.
        /// </summary>
        public void CreateLabel(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);
            var formattedText = CreateFormattetText(drawingParameter, drawingParameter.GetKeyValue(AttributeKeys.Content), out var geo1);

            RotateTransform rotateTransform = null;
            // FirstOrDefault runs over the selected Angle attributes: if the first RotateTransform
            // child has no Angle, the result is null and no rotation is applied, even when a later
            // child has one.
            var xAttribute = currentElement.Elements().Where((elem) => elem.Name.LocalName == ElementNames.RotateTransform).Select((elem) => elem.Attribute(AttributeKeys.Angle)).FirstOrDefault();
            if (xAttribute != null)
            {
                rotateTransform = new RotateTransform(XamlRendererConverters.ConvertStringInDouble(xAttribute.Value))
                {
                    CenterX = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                    CenterY = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop))
                };
            }

            // The absolute value of the glyph bounds' left and top is added to the position.
            // Example: Canvas.Top 50 with a bounds top of 3.5 gives 53.5, and a bounds left of
            // -1.2 adds 1.2.
            var text = new DrawText
            {
                CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)) + (geo1.Bounds.Left < 0 ? geo1.Bounds.Left * -1 : geo1.Bounds.Left),
                CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)) + (geo1.Bounds.Top < 0 ? geo1.Bounds.Top * -1 : geo1.Bounds.Top),
                FormattedText = formattedText,
                RotateTransform = rotateTransform
            };
            text.Draw(drawingContext);
            DrawActions.Add(text);
        }

        /// <summary>
        /// Draws a Line from (X1, Y1) to (X2, Y2). CustomizeWitAttributes has already added the
        /// summed ancestor Canvas.Left to X1 and X2 and the summed Canvas.Top to Y1 and Y2, so no
        /// further offset is applied here.
        /// </summary>
        public void CreateLine(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            var line = new DrawLine
            {
                LineColor = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Stroke)),
                LineThickness = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.StrokeThickness)),
                X1 = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.X1)),
                X2 = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.X2)),
                Y1 = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Y1)),
                Y2 = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Y2))
            };
            line.Draw(drawingContext);
            DrawActions.Add(line);
        }

        /// <summary>
        /// Draws a Path's Data geometry, moved by a translate transform to its resolved Canvas
        /// position. The pen is built from Stroke, StrokeThickness, StrokeDashArray and
        /// StrokeEndLineCap, and the fill comes from Fill.
        /// </summary>
        public void CreatePath(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            // The Data string is parsed into a Geometry by XamlRendererConverters before any
            // offsets are worked out; the geometry itself is never shifted, only drawn through the
            // transform.
            var geometry = XamlRendererConverters.ConvertStringToGeometry(drawingParameter.GetKeyValue(AttributeKeys.Data));

            //Panel Einstellungen übernehmen
            var parentCanvasLeft = drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft) == null ? GetParentCanvasLeft(parentElement) : 0;
            // When the element has its own Canvas.Left, CustomizeWitAttributes has already added
            // the ancestor offset, so parentCanvasLeft is 0 here; without one, the ancestors' sum
            // is used. Example: ancestors at 10 and 5 with Canvas.Left 3 were stored as 18 and
            // stay 18. With no Canvas.Left, 15 is added to the value converted from the absent
            // key.
            var currentCanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft));
            // The sum is written back with the invariant culture, the same form
            // CustomizeWitAttributes uses for its sums.
            drawingParameter.SetKeyValue(AttributeKeys.CanvasLeft, (parentCanvasLeft + currentCanvasLeft).ToString(CultureInfo.InvariantCulture));

            // Same rule as above for the vertical offset and Canvas.Top.
            var parentCanvasTop = drawingParameter.GetKeyValue(AttributeKeys.CanvasTop) == null ? GetParentCanvasTop(parentElement) : 0;
            var currentCanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop));
            drawingParameter.SetKeyValue(AttributeKeys.CanvasTop, (parentCanvasTop + currentCanvasTop).ToString(CultureInfo.InvariantCulture));

            var translateTransform = new TranslateTransform
            {
                X = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                Y = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop))
            };

            var pen = new Pen(
                XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Stroke)),
                XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.StrokeThickness)));
            // Dashes are set only when a dash array is given. DoubleCollection.Parse reads a list
            // such as "4 2" as dash and gap lengths, which WPF measures in multiples of the pen
            // thickness.
            if (!string.IsNullOrEmpty(drawingParameter.GetKeyValue(AttributeKeys.StrokeDashArray)))
            {
                pen.DashStyle = new DashStyle
                {
                    Dashes = DoubleCollection.Parse(drawingParameter.GetKeyValue(AttributeKeys.StrokeDashArray))
                };
            }

            // The single StrokeEndLineCap value is used for both ends of every stroke.
            if (!string.IsNullOrEmpty(drawingParameter.GetKeyValue(AttributeKeys.StrokeEndLineCap)))
            {
                pen.EndLineCap = XamlRendererConverters.ConvertEndLineCap(drawingParameter.GetKeyValue(AttributeKeys.StrokeEndLineCap));
                pen.StartLineCap = XamlRendererConverters.ConvertEndLineCap(drawingParameter.GetKeyValue(AttributeKeys.StrokeEndLineCap));
            }

            var geoPath = new DrawGeometry
            {
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Fill)),
                GeometryPen = pen,
                Geometry = geometry,
                TranslateTransform = translateTransform
            };
            geoPath.Draw(drawingContext);
            DrawActions.Add(geoPath);
        }

        /// <summary>
        /// Builds a closed, filled StreamGeometry from the Points list. Points are not offset in
        /// CustomizeWitAttributes, so the summed ancestor Canvas.Left and Canvas.Top are added to
        /// each point here. Example: ancestors at (10, 5) move point (0, 0) to (10, 5).
        /// </summary>
        public void CreatePolygon(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            var pointCollection = XamlRendererConverters.ConvertStringToPointCollection(drawingParameter.GetKeyValue(AttributeKeys.Points));
            // A null or empty point list means nothing is drawn and nothing is recorded in
            // DrawActions.
            if (pointCollection is not {Count: > 0})
            {
                return;
            }

            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                var points = new PointCollection();
                var parentCanvasLeft = GetParentCanvasLeft(parentElement);
                var parentCanvasTop = GetParentCanvasTop(parentElement);
                foreach (var point in pointCollection)
                {
                    // Point is a struct, so the copy is changed and pointCollection keeps its
                    // original values.
                    var newPoint = point;
                    newPoint.X = parentCanvasLeft + point.X;
                    newPoint.Y = parentCanvasTop + point.Y;
                    points.Add(newPoint);
                }

                // The figure starts at the first point. The list passed to PolyLineTo still
                // includes that point, and isClosed joins the last point back to the start.
                context.BeginFigure(points[0], isFilled: true, isClosed: true);
                context.PolyLineTo(points, isStroked: true, isSmoothJoin: true);
            }

            // The outline is given as LineColor and LineThickness instead of an explicit Pen,
            // unlike CreatePath.
            var geometryPath = new DrawGeometry
            {
                LineColor = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Stroke)),
                LineThickness = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.StrokeThickness)),
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Fill)),
                Geometry = geometry
            };
            geometryPath.Draw(drawingContext);
            DrawActions.Add(geometryPath);
        }

        /// <summary>
        /// Draws a Rectangle filled with Fill. No outline values are set on the draw object here,
        /// so a Rectangle's Stroke attributes are collected but not used.
        /// </summary>
        public void CreateRectangle(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            var pathRectangle = new DrawRectangle
            {
                CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Fill))
            };
            pathRectangle.Draw(drawingContext);
            DrawActions.Add(pathRectangle);
        }

        /// <summary>
        /// Draws a StackPanel as a DrawActionRectangle filled with Background. Instead of laying
        /// out children, it keeps the source element, the shared Areas list and the action
        /// contexts.
        /// </summary>
        public void CreateStackPanel(DrawingContext drawingContext,
            XElement currentElement,
            XElement parentElement,
            IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties,
            IEnumerable<IActionXamlRenderer> xamlAreasContexts)
        {
            var drawingParameter = ReadAttributeNamesAndValues(currentElement, parentElement, xamlContentCustomizeProperties);

            var pathRectangle = new DrawActionRectangle()
            {
                CanvasLeft = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasLeft)),
                CanvasTop = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.CanvasTop)),
                Width = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Width)),
                Height = XamlRendererConverters.ConvertStringInDouble(drawingParameter.GetKeyValue(AttributeKeys.Height)),
                Background = XamlRendererConverters.ConvertStringInBrush(drawingParameter.GetKeyValue(AttributeKeys.Background))
            };
            // The area list is shared by reference; whatever entries end up in it are what
            // GetXamlRendererArea hit-tests on right click.
            pathRectangle.XamlContent = currentElement;
            pathRectangle.XamlRenderAreas = Areas;
            pathRectangle.XamlAreasContexts = xamlAreasContexts;
            pathRectangle.Draw(drawingContext);
            DrawActions.Add(pathRectangle);
        }

        /// <summary>
        /// First stage of ReadAttributeNamesAndValues. It copies each known attribute into
        /// resultDictionary and returns the dictionary of the style named by a Style attribute, or
        /// an empty one. Positions are made absolute here: Canvas.Left, X1 and X2 get the summed
        /// Canvas.Left of parentElement and its ancestors added, and Canvas.Top, Y1 and Y2 get the
        /// summed Canvas.Top. Any attribute without a case throws, so a new markup attribute needs
        /// a case here.
        /// </summary>
        private void CustomizeWitAttributes(
            XElement element,
            XElement parentElement,
            Dictionary<string, string> resultDictionary,
            out Dictionary<string, string> styleDictionary)
        {
            styleDictionary = new Dictionary<string, string>();
            foreach (var attribute in element.Attributes())
            {
                switch (attribute.Name.LocalName)
                {
                    case AttributeKeys.Angle:
                        resultDictionary.SetKeyValue(AttributeKeys.Angle, attribute.Value);
                        break;
                    case AttributeKeys.Background:
                        resultDictionary.SetKeyValue(AttributeKeys.Background, attribute.Value);
                        break;
                    case AttributeKeys.BorderBrush:
                        resultDictionary.SetKeyValue(AttributeKeys.BorderBrush, attribute.Value);
                        break;
                    case AttributeKeys.BorderThickness:
                        resultDictionary.SetKeyValue(AttributeKeys.BorderThickness, attribute.Value);
                        break;
                    case AttributeKeys.CanvasLeft:
                        // Example: Canvas.Left 4 under ancestors at 10 and 6 is stored as "20".
                        var parentCanvasLeft = GetParentCanvasLeft(parentElement);
                        resultDictionary.SetKeyValue(AttributeKeys.CanvasLeft, (XamlRendererConverters.ConvertStringInDouble(attribute.Value) + parentCanvasLeft).ToString(CultureInfo.InvariantCulture));
                        break;
                    case AttributeKeys.CanvasTop:
                        var parentCanvasTop = GetParentCanvasTop(parentElement);
                        resultDictionary.SetKeyValue(AttributeKeys.CanvasTop, (XamlRendererConverters.ConvertStringInDouble(attribute.Value) + parentCanvasTop).ToString(CultureInfo.InvariantCulture));
                        break;
                    case AttributeKeys.Content:
                        resultDictionary.SetKeyValue(AttributeKeys.Content, attribute.Value);
                        break;
                    case AttributeKeys.Data:
                        resultDictionary.SetKeyValue(AttributeKeys.Data, attribute.Value);
                        break;
                    case AttributeKeys.Fill:
                        resultDictionary.SetKeyValue(AttributeKeys.Fill, attribute.Value);
                        break;
                    case AttributeKeys.Height:
                        resultDictionary.SetKeyValue(AttributeKeys.Height, attribute.Value);
                        break;
                    // Canvas.Height and Canvas.Width are stored under the Height and Width keys,
                    // so both spellings feed the same value.
                    case AttributeKeys.CanvasHeight:
                        resultDictionary.SetKeyValue(AttributeKeys.Height, attribute.Value);
                        break;
                    // Name is kept in the dictionary; CustomizeWithXamlContentCustomizeProperties
                    // reads the attribute from the element again to match overrides.
                    case AttributeKeys.Name:
                        resultDictionary.SetKeyValue(AttributeKeys.Name, attribute.Value);
                        break;
                    case AttributeKeys.Points:
                        resultDictionary.SetKeyValue(AttributeKeys.Points, attribute.Value);
                        break;
                    case AttributeKeys.RenderTransformOrigin:
                        resultDictionary.SetKeyValue(AttributeKeys.RenderTransformOrigin, attribute.Value);
                        break;
                    case AttributeKeys.Source:
                        resultDictionary.SetKeyValue(AttributeKeys.Source, attribute.Value);
                        break;
                    case AttributeKeys.Stretch:
                        resultDictionary.SetKeyValue(AttributeKeys.Stretch, attribute.Value);
                        break;
                    case AttributeKeys.Stroke:
                        resultDictionary.SetKeyValue(AttributeKeys.Stroke, attribute.Value);
                        break;
                    case AttributeKeys.StrokeEndLineCap:
                        resultDictionary.SetKeyValue(AttributeKeys.StrokeEndLineCap, attribute.Value);
                        break;
                    case AttributeKeys.StrokeLineJoin:
                        resultDictionary.SetKeyValue(AttributeKeys.StrokeLineJoin, attribute.Value);
                        break;
                    case AttributeKeys.StrokeDashArray:
                        resultDictionary.SetKeyValue(AttributeKeys.StrokeDashArray, attribute.Value);
                        break;
                    case AttributeKeys.StrokeThickness:
                        resultDictionary.SetKeyValue(AttributeKeys.StrokeThickness, attribute.Value);
                        break;
                    // The value must be a {StaticResource ...} or {DynamicResource ...} markup
                    // string. The resolved name must exist in XamlRendererStyles, otherwise
                    // rendering stops with an exception.
                    case AttributeKeys.Style:
                        var styleName = GetResourceName(attribute.Value);
                        styleDictionary = XamlRendererStyles.GetInstance().GetStyleByStyleName(styleName);
                        if (styleDictionary == null)
                        {
                            throw new Exception("There is no entry '" + styleName + "' in the style file.");
                        }

                        break;
                    case AttributeKeys.Width:
                        resultDictionary.SetKeyValue(AttributeKeys.Width, attribute.Value);
                        break;
                    case AttributeKeys.CanvasWidth:
                        resultDictionary.SetKeyValue(AttributeKeys.Width, attribute.Value);
                        break;
                    case AttributeKeys.X1:
                        var parentCanvasLeft1 = GetParentCanvasLeft(parentElement);
                        resultDictionary.SetKeyValue(AttributeKeys.X1, (XamlRendererConverters.ConvertStringInDouble(attribute.Value) + parentCanvasLeft1).ToString(CultureInfo.InvariantCulture));
                        break;
                    case AttributeKeys.X2:
                        var parentCanvasLeft2 = GetParentCanvasLeft(parentElement);
                        resultDictionary.SetKeyValue(AttributeKeys.X2, (XamlRendererConverters.ConvertStringInDouble(attribute.Value) + parentCanvasLeft2).ToString(CultureInfo.InvariantCulture));
                        break;
                    case AttributeKeys.Y1:
                        var parentCanvasTop1 = GetParentCanvasTop(parentElement);
                        resultDictionary.SetKeyValue(AttributeKeys.Y1, (XamlRendererConverters.ConvertStringInDouble(attribute.Value) + parentCanvasTop1).ToString(CultureInfo.InvariantCulture));
                        break;
                    case AttributeKeys.Y2:
                        var parentCanvasTop2 = GetParentCanvasTop(parentElement);
                        resultDictionary.SetKeyValue(AttributeKeys.Y2, (XamlRendererConverters.ConvertStringInDouble(attribute.Value) + parentCanvasTop2).ToString(CultureInfo.InvariantCulture));
                        break;
                    case AttributeKeys.FontFamily:
                        resultDictionary.SetKeyValue(AttributeKeys.FontFamily, attribute.Value);
                        break;
                    case AttributeKeys.FontWeight:
                        resultDictionary.SetKeyValue(AttributeKeys.FontWeight, attribute.Value);
                        break;
                    case AttributeKeys.FontSize:
                        resultDictionary.SetKeyValue(AttributeKeys.FontSize, attribute.Value);
                        break;
                    case AttributeKeys.FontStyle:
                        resultDictionary.SetKeyValue(AttributeKeys.FontStyle, attribute.Value);
                        break;
                    case AttributeKeys.VerticalAlignment:
                        resultDictionary.SetKeyValue(AttributeKeys.VerticalAlignment, attribute.Value);
                        break;
                    case AttributeKeys.VerticalContentAlignment:
                        resultDictionary.SetKeyValue(AttributeKeys.VerticalContentAlignment, attribute.Value);
                        break;
                    case AttributeKeys.HorizontalAlignment:
                        resultDictionary.SetKeyValue(AttributeKeys.HorizontalAlignment, attribute.Value);
                        break;
                    case AttributeKeys.HorizontalContentAlignment:
                        resultDictionary.SetKeyValue(AttributeKeys.HorizontalContentAlignment, attribute.Value);
                        break;
                    case AttributeKeys.Foreground:
                        resultDictionary.SetKeyValue(AttributeKeys.Foreground, attribute.Value);
                        break;
                    case AttributeKeys.Padding:
                        resultDictionary.SetKeyValue(AttributeKeys.Padding, attribute.Value);
                        break;
                    // Namespace declarations (xmlns and xmlns:x) and Tag are accepted but ignored.
                    case AttributeKeys.Xmlns:
                        break;
                    case AttributeKeys.Tag:
                        break;
                    case AttributeKeys.X:
                        break;
                    // Unknown attributes throw rather than being skipped.
                    default:
                        throw new Exception("no valid attribute key (\"" + attribute.Name.LocalName + "\")");
                }
            }
        }

        /// <summary>
        /// Second stage: fills in values from the element's style only where the element left them
        /// unset, so explicit attributes beat the style. Width, Height and StrokeThickness count as
        /// unset when they convert to zero; the other keys count as unset when GetKeyValue returns
        /// null. A style entry whose key has no case throws, and so does Tag, which a style may not
        /// supply.
        /// </summary>
        private void CustomizeWithStyleResource(Dictionary<string, string> customizeElementDictionary, Dictionary<string, string> styleDictionary)
        {
            foreach (var keyValue in styleDictionary)
            {
                switch (keyValue.Key)
                {
                    case AttributeKeys.Width:
                        // Example: Width="0" on the element with Width 40 in the style gives 40,
                        // since zero is treated as not set.
                        if (Math.Abs(XamlRendererConverters.ConvertStringInDouble(customizeElementDictionary.GetKeyValue(AttributeKeys.Width)) - 0.0) < double.Epsilon)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Width, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.Height:
                        if (Math.Abs(XamlRendererConverters.ConvertStringInDouble(customizeElementDictionary.GetKeyValue(AttributeKeys.Height)) - 0.0) < double.Epsilon)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Height, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.Background:
                        var bgColor = customizeElementDictionary.GetKeyValue(AttributeKeys.Background);
                        if (bgColor == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Background, keyValue.Value);
                        }

                        break;
                    case AttributeKeys.Fill:
                        var fillColor = customizeElementDictionary.GetKeyValue(AttributeKeys.Fill);
                        if (fillColor == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Fill, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.Stroke:
                        var strokeColor = customizeElementDictionary.GetKeyValue(AttributeKeys.Stroke);
                        if (strokeColor == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Stroke, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.StrokeThickness:
                        if (Math.Abs(XamlRendererConverters.ConvertStringInDouble(customizeElementDictionary.GetKeyValue(AttributeKeys.StrokeThickness)) - 0.0) < double.Epsilon)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.StrokeThickness, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.FontFamily:
                        var fontFamily = customizeElementDictionary.GetKeyValue(AttributeKeys.FontFamily);
                        if (fontFamily == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.FontFamily, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.FontWeight:
                        var fontWeight = customizeElementDictionary.GetKeyValue(AttributeKeys.FontWeight);
                        if (fontWeight == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.FontWeight, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.FontSize:
                        var fontSize = customizeElementDictionary.GetKeyValue(AttributeKeys.FontSize);
                        if (fontSize == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.FontSize, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.FontStyle:
                        var fontStyle = customizeElementDictionary.GetKeyValue(AttributeKeys.FontStyle);
                        if (fontStyle == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.FontStyle, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.VerticalAlignment:
                        var vertAlign = customizeElementDictionary.GetKeyValue(AttributeKeys.VerticalAlignment);
                        if (vertAlign == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.VerticalAlignment, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.HorizontalAlignment:
                        var horizAlign = customizeElementDictionary.GetKeyValue(AttributeKeys.HorizontalAlignment);
                        if (horizAlign == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.HorizontalAlignment, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.Foreground:
                        var foreground = customizeElementDictionary.GetKeyValue(AttributeKeys.Foreground);
                        if (foreground == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Foreground, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.Padding:
                        var padding = customizeElementDictionary.GetKeyValue(AttributeKeys.Padding);
                        if (padding == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Padding, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.Data:
                        var data = customizeElementDictionary.GetKeyValue(AttributeKeys.Data);
                        if (data == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.Data, keyValue.Value);
                        }
                        break;
                    case AttributeKeys.StrokeDashArray:
                        var strokeDashArray = customizeElementDictionary.GetKeyValue(AttributeKeys.StrokeDashArray);
                        if (strokeDashArray == null)
                        {
                            customizeElementDictionary.SetKeyValue(AttributeKeys.StrokeDashArray, keyValue.Value);
                        }
                        break;
                    // Tag cannot come from a style; the exception text says it must be set on each
                    // element because of visibility.
                    case AttributeKeys.Tag:
                        throw new Exception("attribute key (\"" + keyValue.Key + "\") must be defined for each element due to visibility.");
                    default:
                        throw new Exception("no valid attribute key (\"" + keyValue.Key + "\")");
                }
            }
        }

        /// <summary>
        /// Third and last stage, so these overrides beat both attributes and style. Only elements
        /// with a Name attribute in no namespace take part. Each entry whose PropertyName equals
        /// that name and whose Attribute is set writes PropertyValue under that attribute key, in
        /// sequence order.
        /// </summary>
        private void CustomizeWithXamlContentCustomizeProperties(XElement element, Dictionary<string, string> customizeElementDictionary, IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var xName = element.Attribute(AttributeKeys.Name);
            if (xName != null)
            {
                if (xamlContentCustomizeProperties == null)
                {
                    return;
                }

                foreach (var customizeProperty in xamlContentCustomizeProperties)
                {
                    if (customizeProperty.PropertyName == xName.Value && customizeProperty.Attribute != null)
                    {
                        customizeElementDictionary.SetKeyValue(customizeProperty.Attribute, customizeProperty.PropertyValue);
                    }
                }
            }
        }

        /// <summary>
        /// Follows first children down from currentElement to an element with no children. It then
        /// registers the Source attribute of that element and of each of its siblings with
        /// XamlRendererStyles. Nothing happens for null input, or when the element reached has no
        /// parent, such as a root without children.
        /// </summary>
        public void FilterCanvasResource(XElement currentElement)
        {
            var current = currentElement;
            while (current != null && current.HasElements)
            {
                current = current.Elements().FirstOrDefault();
            }

            if (current?.Parent == null)
            {
                return;
            }

            foreach (var xElement in current.Parent.Elements())
            {
                var attribute = xElement.Attribute(XName.Get(AttributeKeys.Source));
                if (attribute != null)
                {
                    XamlRendererStyles.GetInstance().AddElementToResourceDictionary(attribute.Value);
                }
            }
        }

        /// <summary>
        /// Sums the Canvas.Left attributes of parentElement and all its ancestors up to the root;
        /// an element without Canvas.Left adds 0 through FirstOrDefault. Example: a parent at 10
        /// whose own parent is at 5 gives 15. A null parent gives 0.
        /// </summary>
        private double GetParentCanvasLeft(XElement parentElement)
        {
            if (parentElement == null)
            {
                return 0;
            }

            var xElementToDouble = parentElement.Attributes().Where((xAttribute) => xAttribute.Name.LocalName == AttributeKeys.CanvasLeft).Select((xAttribute) => XamlRendererConverters.ConvertStringInDouble(xAttribute.Value)).FirstOrDefault();
            if (parentElement.Parent != null)
            {
                xElementToDouble += GetParentCanvasLeft(parentElement.Parent);
            }

            return xElementToDouble;
        }

        /// <summary>
        /// Works like GetParentCanvasLeft, summing Canvas.Top instead.
        /// </summary>
        private double GetParentCanvasTop(XElement parentElement)
        {
            if (parentElement == null)
            {
                return 0;
            }

            var xElementToDouble = parentElement.Attributes().Where((xAttribute) => xAttribute.Name.LocalName == AttributeKeys.CanvasTop).Select((xAttribute) => XamlRendererConverters.ConvertStringInDouble(xAttribute.Value)).FirstOrDefault();
            if (parentElement.Parent != null)
            {
                xElementToDouble += GetParentCanvasTop(parentElement.Parent);
            }

            return xElementToDouble;
        }

        /// <summary>
        /// Extracts the key from a resource reference. For "{StaticResource Accent}", the second
        /// part after splitting on a space is "Accent}", which is cut before the brace to give
        /// "Accent". Any other form returns an empty string, including one whose extra spaces yield
        /// more than two parts. A second part without a closing brace makes Substring throw.
        /// </summary>
        private string GetResourceName(string resourceString)
        {
            if (resourceString.Contains("StaticResource") || resourceString.Contains("DynamicResource"))
            {
                var splittedResource = resourceString.SplitOnSeperator(" ");
                if (splittedResource.Length == 2)
                {
                    var result = splittedResource[1].Substring(0, splittedResource[1].IndexOf("}", StringComparison.Ordinal));

                    return result;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first area whose rectangle contains the point, edges included. Example: an
        /// area at (10, 10) sized 20 by 5 contains (30, 15). If any area has no ActionXamlRenderer,
        /// no area is returned at all and the caller falls back to XamlContextMenu.
        /// </summary>
        private XamlRendererArea GetXamlRendererArea(Point point)
        {
            if (Areas.Any(item => item.ActionXamlRenderer == null))
            {
                return null;
            }

            return Areas.FirstOrDefault(xamlRendererArea => point.X >= xamlRendererArea.StartX && point.Y >= xamlRendererArea.StartY && point.X <= xamlRendererArea.StartX + xamlRendererArea.Width && point.Y <= xamlRendererArea.StartY + xamlRendererArea.Height);
        }

        /// <summary>
        /// Chooses the context menu before WPF opens it. The menu of the action area under the
        /// pointer takes priority; otherwise the control-wide XamlContextMenu is used. Items are
        /// converted through the application resource MenuItemConvert, and when that resource is
        /// absent the method returns before calling the base handler. When neither source yields
        /// items, the previously set ContextMenu stays.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            var converter = Application.Current.TryFindResource("MenuItemConvert") as MenuItemConverter;

            if (converter == null)
            {
                return;
            }

            // The position is taken relative to this control.
            var point = e.GetPosition(this);
            var xamlArea = GetXamlRendererArea(point);

            if (xamlArea?.ActionXamlRenderer.ContextMenuItems != null)
            {
                var contextMenus = converter.Convert(xamlArea.ActionXamlRenderer.ContextMenuItems, null, null, null) as List<object>;
                if (contextMenus != null && contextMenus.Any())
                {
                    // A zero-size PlacementRectangle at the click point anchors the menu where the
                    // user clicked.
                    var contextMenu = new System.Windows.Controls.ContextMenu { ItemsSource = contextMenus, PlacementRectangle = new Rect(point.X, point.Y, 0, 0) };
                    ContextMenu = contextMenu;
                }
            }
            else if (XamlContextMenu != null && XamlContextMenu.Any())
            {
                var contextMenus = converter.Convert(XamlContextMenu, null, null, null) as List<object>;
                if (contextMenus != null && contextMenus.Any())
                {
                    var contextMenu = new System.Windows.Controls.ContextMenu() { ItemsSource = contextMenus, PlacementRectangle = new Rect(point.X, point.Y, 0, 0) };
                    ContextMenu = contextMenu;
                }
            }

            base.OnPreviewMouseRightButtonDown(e);
        }

        /// <summary>
        /// Render pipeline. In design mode only a placeholder is drawn. Otherwise, when content is
        /// present, the control is sized from the root and cached draw steps for this XamlContent
        /// and these customize properties are replayed. On a miss, DrawActions is cleared, the
        /// content goes through XamlVisitorFilter, and the filtered result goes through
        /// XamlVisitorRender. The scale transform is then applied, and unless ShowOriginal is set
        /// the new DrawActions is stored in the cache.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Checked first so no content or cache code runs inside the designer.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                CreateDesignModeRectangle(drawingContext);
                return;
            }

            base.OnRender(drawingContext);
            if (XamlContent == null)
            {
                return;
            }

            SetBaseProperties();

            // ShowOriginal bypasses the cache lookup entirely.
            var drawSteps = ShowOriginal ? null : XamlRendererCache.GetFromCache(XamlContent, XamlContentCustomizeProperties);
            if (drawSteps != null)
            {
                foreach (var drawStep in drawSteps)
                {
                    // Cached action rectangles are rebound to the current XamlAreasContexts and
                    // this instance's Areas, since the cache key holds only the content and
                    // customize properties, not these.
                    var renderRectangle = drawStep as DrawActionRectangle;
                    if (renderRectangle != null)
                    {
                        renderRectangle.XamlAreasContexts = XamlAreasContexts;
                        renderRectangle.XamlRenderAreas = Areas;
                    }

                    drawStep.Draw(drawingContext);
                }

                // The cached path returns before DrawActions is touched, so DrawActions still
                // holds whatever the last uncached pass recorded.
                SetScaleTransformation();
                return;
            }

            // Cleared so that only draw objects from this pass reach the cache.
            DrawActions.Clear();

            //filter
            var dummy = new XElement("dummy");
            // The filter visitor produces a transformed copy in TransformedElement, with ShowAll
            // following ShowOriginal. A fresh element named dummy is passed alongside the content
            // as the second argument.
            var xamlRendererFilter = new XamlVisitorFilter(this, XamlContentCustomizeProperties) { ShowAll = ShowOriginal };
            xamlRendererFilter.VisitSimple(XamlContent, dummy);
            var modifiedXmlContent = xamlRendererFilter.TransformedElement;
            var dummy1 = new XElement("dummy");

            //render
            var xamlRenderer = new XamlVisitorRender(this, drawingContext, XamlContentCustomizeProperties, XamlAreasContexts);
            xamlRenderer.VisitForRender(modifiedXmlContent, dummy1);
            // The scale is applied after drawing because it is a layout transform on the control,
            // not part of the recorded draw steps.
            SetScaleTransformation();
            if (!ShowOriginal)
            {
                // Stored under the unfiltered XamlContent and the customize properties, the same
                // key the lookup above uses.
                XamlRendererCache.AddToCache(DrawActions, XamlContent, XamlContentCustomizeProperties);
            }
        }

        /// <summary>
        /// Resolves one element's drawing parameters in three stages with rising priority. First
        /// come its attributes, with positions made absolute; then style values, only for unset
        /// keys; then Name-matched customize properties, which overwrite. Create methods read the
        /// result with GetKeyValue and convert the strings themselves.
        /// </summary>
        private Dictionary<string, string> ReadAttributeNamesAndValues(XElement currentElement, XElement parentElement, IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
        {
            var drawingParameter = new Dictionary<string, string>();

            CustomizeWitAttributes(currentElement, parentElement, drawingParameter, out var styleResources);

            CustomizeWithStyleResource(drawingParameter, styleResources); // adjust values to style resource values

            CustomizeWithXamlContentCustomizeProperties(currentElement, drawingParameter, xamlContentCustomizeProperties); // adjust values to customize values

            return drawingParameter;
        }

        /// <summary>
        /// Sizes the control from the root element's Width and Height attributes; a missing
        /// attribute leaves that dimension unchanged. XamlContent must be set before this is
        /// called.
        /// </summary>
        public void SetBaseProperties()
        {
            var width = XamlContent.Attribute(XName.Get(AttributeKeys.Width));
            if (width != null)
            {
                Width = XamlRendererConverters.ConvertStringInDouble(width.Value);
            }

            var height = XamlContent.Attribute(XName.Get(AttributeKeys.Height));
            if (height != null)
            {
                Height = XamlRendererConverters.ConvertStringInDouble(height.Value);
            }
        }

        /// <summary>
        /// Applies XamlContentScaleFactor uniformly as the LayoutTransform. A new transform is
        /// assigned only when the matrix differs, because assigning LayoutTransform invalidates
        /// layout and would otherwise start another layout pass on every render even when nothing
        /// changed.
        /// </summary>
        private void SetScaleTransformation()
        {
            var newScaleTransform = new ScaleTransform(XamlContentScaleFactor, XamlContentScaleFactor);

            if (LayoutTransform == null || LayoutTransform.Value != newScaleTransform.Value)
            {
                LayoutTransform = newScaleTransform;
            }
        }
    }
}
