/*
 * Indented child-row text control for the sizer table that holds values for its template and
 * nothing else. It mirrors the header control's text id, tooltip id, index id, checked and
 * multi-line properties. It adds an icon id that defaults to a fixed resource id rather than
 * empty. No property has a change callback, so nothing is derived here, and the static constructor
 * keys the default style to this type so a theme style supplies the template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class IndentedIndexedTranslatedTextControl : Control
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
                       "IsChecked",
                       typeof(bool),
                       typeof(IndentedIndexedTranslatedTextControl),
                       new PropertyMetadata(false));

        /// <summary>
        /// Stays false unless set; it is not inferred from IndexId as it is in
        /// IndexedTranslatedTextBlock.
        /// </summary>
        public static readonly DependencyProperty IsMultiLineProperty = DependencyProperty.Register(
            "IsMultiLine",
            typeof(bool),
            typeof(IndentedIndexedTranslatedTextControl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty TextIdProperty = DependencyProperty.Register(
                            "TextId",
                            typeof(string),
                            typeof(IndentedIndexedTranslatedTextControl),
                            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TooltipIdProperty = DependencyProperty.Register(
                                 "TooltipId",
                                 typeof(string),
                                 typeof(IndentedIndexedTranslatedTextControl),
                                 new PropertyMetadata(string.Empty));

        /// <summary>
        /// Stored as a string, empty by default; the class does not parse or check it.
        /// </summary>
        public static readonly DependencyProperty IndexIdProperty = DependencyProperty.Register(
                    "IndexId",
                    typeof(string),
                    typeof(IndentedIndexedTranslatedTextControl),
                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// The only property here with a non-empty default, so a child row carries an icon id even
        /// when the caller sets none; setting an empty string clears it.
        /// </summary>
        public static readonly DependencyProperty IconIdProperty = DependencyProperty.Register(
                    "IconId",
                    typeof(string),
                    typeof(IndentedIndexedTranslatedTextControl),
                    new PropertyMetadata("ID_SizerTable_ChildRow"));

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

        public string IconId
        {
            get => (string)GetValue(IconIdProperty);
            set => SetValue(IconIdProperty, value);
        }

        /// <summary>
        /// Keys the default style to this type, so the theme style for it is applied instead of the
        /// plain Control style.
        /// </summary>
        static IndentedIndexedTranslatedTextControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IndentedIndexedTranslatedTextControl), new FrameworkPropertyMetadata(typeof(IndentedIndexedTranslatedTextControl)));
        }
    }
}
