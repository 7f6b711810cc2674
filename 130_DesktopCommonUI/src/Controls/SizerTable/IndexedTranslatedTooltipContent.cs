/*
 * Tooltip body for sizer table cells that reuses IndexedTranslatedTextBlock's text, tooltip and
 * index properties, including its IndexId-to-IsMultiLine rule. It adds an optional icon and extra
 * content for its template.
 */
using System.Windows;

using Cyravex.Plugin;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class IndexedTranslatedTooltipContent : IndexedTranslatedTextBlock
    {
        /// <summary>
        /// Defaults to IconType.None, so no extra icon is requested unless one is set.
        /// </summary>
        public static readonly DependencyProperty AdditonalTooltipIconProperty = DependencyProperty.Register(
                "AdditonalTooltipIcon",
                typeof(IconType),
                typeof(IndexedTranslatedTooltipContent),
                new PropertyMetadata(IconType.None));

        /// <summary>
        /// Accepts any object and is null by default.
        /// </summary>
        public static readonly DependencyProperty AdditonalTooltipContentProperty = DependencyProperty.Register(
                                        "AdditonalTooltipContent",
                                        typeof(object),
                                        typeof(IndexedTranslatedTooltipContent),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Its own style key stops the derived control from picking up the base text block's theme
        /// style.
        /// </summary>
        static IndexedTranslatedTooltipContent()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IndexedTranslatedTooltipContent), new FrameworkPropertyMetadata(typeof(IndexedTranslatedTooltipContent)));
        }

        public IconType AdditonalTooltipIcon
        {
            get => (IconType)GetValue(AdditonalTooltipIconProperty);
            set => SetValue(AdditonalTooltipIconProperty, value);
        }

        public object AdditonalTooltipContent
        {
            get => GetValue(AdditonalTooltipContentProperty);
            set => SetValue(AdditonalTooltipContentProperty, value);
        }
    }
}
