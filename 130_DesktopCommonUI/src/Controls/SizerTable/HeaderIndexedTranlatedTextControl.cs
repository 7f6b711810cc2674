/*
 * Header cell control for the sizer table that carries only bindable values for its template.
 * These are a text id, tooltip id and index id, all empty by default, plus checked and multi-line
 * flags, both false by default. It holds no logic; the static constructor points the default style
 * key at this type, so a theme style supplies all rendering and decides how these values are
 * shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class HeaderIndexedTranlatedTextControl : Control
    {
        /// <summary>
        /// A plain flag with no change callback; nothing in this class reacts when it toggles.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
                       "IsChecked",
                       typeof(bool),
                       typeof(HeaderIndexedTranlatedTextControl),
                       new PropertyMetadata(false));

        /// <summary>
        /// Unlike in IndexedTranslatedTextBlock, no callback ties this flag to IndexId, so callers
        /// must set it themselves.
        /// </summary>
        public static readonly DependencyProperty IsMultiLineProperty = DependencyProperty.Register(
            "IsMultiLine",
            typeof(bool),
            typeof(HeaderIndexedTranlatedTextControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Holds an id rather than display text, and this class does no lookup of it.
        /// </summary>
        public static readonly DependencyProperty TextIdProperty = DependencyProperty.Register(
                            "TextId",
                            typeof(string),
                            typeof(HeaderIndexedTranlatedTextControl),
                            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TooltipIdProperty = DependencyProperty.Register(
                                 "TooltipId",
                                 typeof(string),
                                 typeof(HeaderIndexedTranlatedTextControl),
                                 new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IndexIdProperty = DependencyProperty.Register(
                    "IndexId",
                    typeof(string),
                    typeof(HeaderIndexedTranlatedTextControl),
                    new PropertyMetadata(string.Empty));

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public bool IsMultiLine
        {
            get => (bool)GetValue(IsMultiLineProperty);
            set => SetValue(IsMultiLineProperty, value);
        }

        public string TextId
        {
            get => (string)GetValue(TextIdProperty);
            set => SetValue(TextIdProperty, value);
        }

        public string TooltipId
        {
            get => (string)GetValue(TooltipIdProperty);
            set => SetValue(TooltipIdProperty, value);
        }

        public string IndexId
        {
            get => (string)GetValue(IndexIdProperty);
            set => SetValue(IndexIdProperty, value);
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style keyed by it is applied
        /// instead of the one for Control.
        /// </summary>
        static HeaderIndexedTranlatedTextControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderIndexedTranlatedTextControl), new FrameworkPropertyMetadata(typeof(HeaderIndexedTranlatedTextControl)));
        }
    }
}
