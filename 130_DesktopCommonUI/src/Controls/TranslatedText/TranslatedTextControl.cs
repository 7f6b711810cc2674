/*
 * Read-only TextBox that shows the translation of TextId through the static Translator, optionally
 * formatted with a list of parameters. It refreshes when the id, the parameter list, a parameter's
 * own values, the data context or the language changes. Each of those events ends in UpdateText,
 * which picks the displayed text; with no Translator set, the raw id is shown. Parameters are kept
 * as logical children and receive the control's data context, and after a resize the control
 * measures its text to enable the PART_Text tooltip only when the text does not fit.
 */
using Desktop.Common.UI.Extensions;

using Cyravex.Plugin;

using Siemens.Sizer.Significance;

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Desktop.Common.UI.Controls.TranslatedText
{
    [TemplatePart(Name = "PART_Text", Type = typeof(TextBlock))]
    public class TranslatedTextControl : TextBox
    {
        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register(
                "IsSelectable",
                typeof(bool),
                typeof(TranslatedTextControl),
                new PropertyMetadata(false));

        private static readonly string TextIdDefault = string.Empty;

        public static readonly DependencyProperty TextIdProperty = DependencyProperty.Register(
                    "TextId",
                    typeof(string),
                    typeof(TranslatedTextControl),
                    new PropertyMetadata(
                        TextIdDefault,
                        OnTextIdChanged));

        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.Register(
            "TextTrimming",
            typeof(TextTrimming),
            typeof(TranslatedTextControl),
            new PropertyMetadata(TextTrimming.CharacterEllipsis));

        public static readonly DependencyProperty ParametersProperty = DependencyProperty.Register(
            "Parameters",
            typeof(IList),
            typeof(TranslatedTextControl),
            new PropertyMetadata(null, OnParametersChanged));

        /// <summary>
        /// Shared by every instance; when null, the control attempts no translation and shows the
        /// id itself.
        /// </summary>
        public static ITranslatorFactory Translator { get; set; }

        /// <summary>
        /// Translation model for the current TextId, whose PropertyChanged drives re-translation;
        /// it is replaced on each id change.
        /// </summary>
        private IProgramText TextIdModel { get; set; }

        public TranslatedTextControl()
        {
            // Gives each instance its own collection instead of a shared metadata default; the
            // assignment also runs OnParametersChanged, which subscribes to it.
            Parameters = new ObservableCollection<TextParameter>();
        }

        public bool IsSelectable
        {
            get => (bool)GetValue(IsSelectableProperty);
            set => SetValue(IsSelectableProperty, value);
        }

        public string TextId
        {
            get => (string)GetValue(TextIdProperty);
            set => SetValue(TextIdProperty, value);
        }

        public TextTrimming TextTrimming
        {
            get => (TextTrimming)GetValue(TextTrimmingProperty);
            set => SetValue(TextTrimmingProperty, value);
        }

        public IList Parameters
        {
            get => (IList)GetValue(ParametersProperty);
            set => SetValue(ParametersProperty, value);
        }

        static TranslatedTextControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TranslatedTextControl), new FrameworkPropertyMetadata(typeof(TranslatedTextControl)));
        }

        /// <summary>
        /// Empty overrides keep TextBox's own mouse-down, drag-over and drop handling from running.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            /* do nothing*/
        }

        protected override void OnDragOver(DragEventArgs e)
        {
        }

        protected override void OnDrop(DragEventArgs e)
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Set after the base template is applied, so the box behaves as static text: no
            // editing, no caret, no border and small side padding.
            IsReadOnly = true;
            IsReadOnlyCaretVisible = false;
            BorderThickness = new Thickness(0);
            Padding = new Thickness(2, 0, 2, 0);

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Measures the displayed text twice. First it wraps at the current width to see whether it
        /// needs more height than the control has; then it lays out a single line to see whether
        /// its width plus margin and padding exceeds the control's width.
        /// </summary>
        private bool IsTextTrimmed
        {
            get
            {
                var dpiScale = VisualTreeHelper.GetDpi(
                    this);

                if (string.IsNullOrEmpty(TextId))
                {
                    return false;
                }

                var textToShow = string.Empty;
                if (Translator is null)
                {
                    textToShow = TextId;
                }
                else
                {
                    // Measures the unformatted translation, falling back to the id when the
                    // translation has no text; Parameters are not applied here.
                    textToShow = new ProgramText(TextId).Text ?? TextId;
                }

                var p = new FormattedText(
                    textToShow,
                    CultureInfo.InvariantCulture,
                    FlowDirection,
                    new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                    FontSize,
                    Foreground,
                    dpiScale.PixelsPerDip)
                {
                    MaxTextWidth = ActualWidth,
                    TextAlignment = TextAlignment
                };

                if (p.Height > ActualHeight)
                {
                    return true;
                }

                var p2 = new FormattedText(
                    textToShow,
                    CultureInfo.InvariantCulture,
                    FlowDirection,
                    new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                    FontSize,
                    Foreground,
                    dpiScale.PixelsPerDip)
                {
                    TextAlignment = TextAlignment
                };

                var margin = Margin.Left + Margin.Right;
                var padding = Padding.Left + Padding.Right;

                // Example: an unwrapped width of 118, no margin and the 2+2 padding set in
                // OnApplyTemplate give 122 against an ActualWidth of 120, so the text counts as
                // trimmed.
                return Compare.Double.IsGreater(p2.Width + margin + padding, ActualWidth);
            }
        }

        public int TextIdModelChange { get; private set; }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // The tooltip is switched only for a PART_Text of the expected text block type; any
            // other template part is left unchanged.
            if (GetTemplateChild("PART_Text") is Cyravex.Base.Ui.Controls.TextBlock textBlock)
            {
                ToolTipService.SetIsEnabled(
                    textBlock,
                    IsTextTrimmed);
            }
        }

        private void OnDataContextChanged(
            object sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Pushes the new data context to each TextParameter before the text is recomputed from
            // their values; items of other types are skipped.
            foreach (var parameter in Parameters.OfType<TextParameter>())
            {
                parameter.DataContext = DataContext;
            }

            UpdateText();
        }

        private static void OnTextIdChanged(
                    DependencyObject d,
                    DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TranslatedTextControl control))
            {
                return;
            }

            // With a Translator, the language subscription moves to the new id before the text is
            // recomputed. Without one, only the raw id is shown, so nothing is subscribed.
            if (Translator is not null)
            {
                control.RegisterLanguageChanges();
                control.UpdateText();
                return;
            }

            control.UpdateText();
        }

        private void RegisterLanguageChanges()
        {
            // Detaches from the previous model first, so an old id no longer triggers updates
            // after the id changes.
            if (TextIdModel is not null)
            {
                TextIdModel.PropertyChanged -= LanguageChange;
                TextIdModel = null;
            }

            if (!string.IsNullOrEmpty(TextId))
            {
                TextIdModel = Translator.ForText(TextId);
                TextIdModel.PropertyChanged += LanguageChange;
            }
        }

        private void LanguageChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateText();
        }

        private void UpdateText()
        {
            // Order of checks: an empty id clears the text, and with no Translator the id is
            // shown. With no parameters, the translation or else the id is shown. A translation
            // with parameters is formatted, and an id with no translation is shown as is.
            if (string.IsNullOrEmpty(TextId))
            {
                Text = string.Empty;
            }
            else if (Translator is null)
            {
                Text = TextId;
            }
            else if (Parameters is null || Parameters.Count < 1)
            {
                Text = Translator.ForText(TextId).Text ?? TextId;
            }
            else if (Translator.ForText(TextId).Text is not null)
            {
                var parameters = BuildParameters();

                // Parameters are built only once the plain translation is known to exist, so an
                // unknown id is never formatted.
                Text = Translator.ForText(TextId, parameters).Text;
            }
            else
            {
                Text = TextId;
            }
        }

        private object[] BuildParameters()
        {
            // Produces one value per item in list order, so the array length always equals
            // Parameters.Count.
            List<object> values = new List<object>(Parameters.Count);
            foreach (var parameter in Parameters)
            {
                object value;
                if (parameter is TextIdParameter tip && (tip.Value is not null))
                {
                    // A text id parameter contributes its translation, or its raw Value when the
                    // translation is null.
                    value = Translator.ForText(tip.Value as string).Text ?? tip.Value;
                }
                else if (parameter is ConstantParameter cp && (cp.Value is not null))
                {
                    value = cp.Value;
                }
                else
                {
                    // Items with a null value or of any other type contribute an empty string, so
                    // later positions do not shift.
                    value = string.Empty;
                }

                values.Add(value);
            }

            return values.ToArray();
        }

        private static void OnParametersChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is TranslatedTextControl control)
            {
                control.OnParametersChanged(e);
            }
        }

        private void OnParametersChanged(DependencyPropertyChangedEventArgs e)
        {
            // Unhooks the old collection so edits to it no longer refresh this control.
            var oldCollection = e.OldValue as INotifyCollectionChanged;
            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= OnParametersCollectionChanged;
            }

            var newCollection = e.NewValue as INotifyCollectionChanged;
            if (newCollection != null)
            {
                // Removing before adding keeps a collection that is assigned again from being
                // subscribed twice.
                newCollection.CollectionChanged -= OnParametersCollectionChanged;
                newCollection.CollectionChanged += OnParametersCollectionChanged;
            }

            UpdateText();
            // Treats a wholesale swap like a collection change: each TextParameter of the old list
            // is released and each one of the new list is hooked.
            OnParametersCollectionChanged(oldCollection as IEnumerable, newCollection as IEnumerable);
        }

        private void OnParametersCollectionChanged(IEnumerable oldCollection, IEnumerable newCollection)
        {
            var oldItems = oldCollection?.OfType<TextParameter>() ?? Enumerable.Empty<TextParameter>();
            foreach (var oldItem in oldItems)
            {
                // Each leaving item is unsubscribed and removed from the logical tree, so it stops
                // driving updates.
                oldItem.PropertyChanged -= OnParameterPropertyChanged;
                RemoveLogicalChild(oldItem);
            }

            var newItems = newCollection?.OfType<TextParameter>() ?? Enumerable.Empty<TextParameter>();
            foreach (var newItem in newItems)
            {
                // The same remove-then-add pattern keeps an item from getting two handlers when it
                // is reported as added again.
                newItem.PropertyChanged -= OnParameterPropertyChanged;
                newItem.PropertyChanged += OnParameterPropertyChanged;
                AddLogicalChild(newItem);
            }

            UpdateText();
        }

        private void OnParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateText();
        }

        private void OnParametersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Routes incremental changes through the same helper, with null lists for whichever
            // side the change does not report.
            IList oldItems = e.OldItems;
            IList newItems = e.NewItems;
            OnParametersCollectionChanged(oldItems, newItems);
        }
    }
}
