/*
 * Text block control for sizer table cells that pairs a text id with an optional index id and a
 * style for that index. Its one piece of logic is the IndexId callback, which switches IsMultiLine
 * on whenever an index is present. IndexedTranslatedTooltipContent derives from it and inherits
 * that rule.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class IndexedTranslatedTextBlock : Control
    {
        public static readonly DependencyProperty IsMultiLineProperty = DependencyProperty.Register(
                   "IsMultiLine",
                   typeof(bool),
                   typeof(IndexedTranslatedTextBlock),
                   new PropertyMetadata(false));

        public static readonly DependencyProperty TextIdProperty = DependencyProperty.Register(
                            "TextId",
                            typeof(string),
                            typeof(IndexedTranslatedTextBlock),
                            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TooltipIdProperty = DependencyProperty.Register(
                                 "TooltipId",
                                 typeof(string),
                                 typeof(IndexedTranslatedTextBlock),
                                 new PropertyMetadata(string.Empty));

        /// <summary>
        /// Registering the callback here keeps IsMultiLine in step with the index; without it,
        /// IsMultiLine stays at whatever was last set.
        /// </summary>
        public static readonly DependencyProperty IndexIdProperty = DependencyProperty.Register(
                    "IndexId",
                    typeof(string),
                    typeof(IndexedTranslatedTextBlock),
                    new PropertyMetadata(string.Empty, IndexChanged));

        /// <summary>
        /// Uses FrameworkPropertyMetadata with a null default, so no index style applies until one
        /// is set.
        /// </summary>
        public static readonly DependencyProperty IndexStyleProperty = DependencyProperty.Register(
            "IndexStyle",
            typeof(Style),
            typeof(IndexedTranslatedTextBlock),
            new FrameworkPropertyMetadata(null));

        static IndexedTranslatedTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IndexedTranslatedTextBlock), new FrameworkPropertyMetadata(typeof(IndexedTranslatedTextBlock)));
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

        private static void IndexChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var caller = (d as IndexedTranslatedTextBlock);
            // Any value other than the empty string turns IsMultiLine on: "3" gives true and ""
            // gives false, while null also gives true because it is not equal to string.Empty. A
            // later explicit IsMultiLine assignment still wins until IndexId changes again.
            caller.IsMultiLine = (string)e.NewValue != string.Empty;
        }

        public Style IndexStyle
        {
            get => (Style)GetValue(IndexStyleProperty);
            set => SetValue(IndexStyleProperty, value);
        }
    }
}
