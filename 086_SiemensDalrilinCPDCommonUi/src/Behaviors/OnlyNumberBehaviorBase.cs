/*
 * Restricts a TextBox to numeric input, parsed with Culture as a double or an int depending on
 * NumberMode. Each typed character is tested by building the text it would produce. Pasted text
 * must parse on its own, and the space key is swallowed. When focus is lost or Enter is pressed,
 * the text is normalized in order: an empty value or a lone minus sign is replaced, extra decimals
 * are cut, and the value is clamped to Min and Max. A subclass supplies the TextBox in m_TextBox,
 * while AssociatedObject receives the events; OnSetup and OnCleanup add and remove the same
 * handlers.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

/// <summary>
/// Behavior for limiting the input of a text box to a number and check against Min, Max
/// In addition it supports some locale features.
/// </summary>
/// <typeparam name="T">An object of type TextBox.</typeparam>
public abstract class OnlyNumberBehaviorBase<T>: BehaviorBase<T> where T: FrameworkElement
{
    #region Properties

    public static readonly DependencyProperty MinProperty = DependencyProperty.Register(nameof(Min), typeof(double?), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(null));
    public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(nameof(Max), typeof(double?), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(null));

    /// <summary>
    /// Defaults to InvariantCulture, so '.' is the decimal separator and '-' the negative sign
    /// unless a culture is bound.
    /// </summary>
    public static readonly DependencyProperty CultureProperty =
        DependencyProperty.Register(nameof(Culture), typeof(CultureInfo), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(CultureInfo.InvariantCulture));

    public static readonly DependencyProperty NumberModeProperty =
        DependencyProperty.Register(nameof(NumberMode), typeof(NumberMode), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(NumberMode.Double));

    /// <summary>
    /// Used on focus loss only when Min is unset; its default is null.
    /// </summary>
    public static readonly DependencyProperty EmptyValueProperty =
        DependencyProperty.Register(nameof(EmptyValue), typeof(string), typeof(OnlyNumberBehaviorBase<T>));

    public static readonly DependencyProperty AllowNegativeProperty =
        DependencyProperty.Register(nameof(AllowNegative), typeof(bool), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(true));

    /// <summary>
    /// Defaults to 0, so in Double mode any fractional part is dropped when focus is lost (3.7
    /// becomes 3).
    /// </summary>
    public static readonly DependencyProperty DecimalPlacesProperty =
        DependencyProperty.Register(nameof(DecimalPlaces), typeof(int), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(0));

    public static readonly DependencyProperty PreviewTextProperty =
        DependencyProperty.Register(nameof(PreviewText), typeof(string), typeof(OnlyNumberBehaviorBase<T>), new PropertyMetadata(null));

    public double? Min
    {
        get => (double?)GetValue(MinProperty);
        set => SetValue(MinProperty, value);
    }

    public double? Max
    {
        get => (double?)GetValue(MaxProperty);
        set => SetValue(MaxProperty, value);
    }

    public CultureInfo Culture
    {
        get => (CultureInfo)GetValue(CultureProperty);
        set => SetValue(CultureProperty, value);
    }

    public NumberMode NumberMode
    {
        get => (NumberMode)GetValue(NumberModeProperty);
        set => SetValue(NumberModeProperty, value);
    }

    public string EmptyValue
    {
        get => (string)GetValue(EmptyValueProperty);
        set => SetValue(EmptyValueProperty, value);
    }

    public bool AllowNegative
    {
        get => (bool)GetValue(AllowNegativeProperty);
        set => SetValue(AllowNegativeProperty, value);
    }

    public int DecimalPlaces
    {
        get => (int)GetValue(DecimalPlacesProperty);
        set => SetValue(DecimalPlacesProperty, value);
    }

    public string PreviewText
    {
        get => (string)GetValue(PreviewTextProperty);
        set => SetValue(PreviewTextProperty, value);
    }

    /// <summary>
    /// Must be implemented by inheriting class to get the behavior supporting the inheriting class.
    /// </summary>
    protected abstract TextBox m_TextBox { get; }

    #endregion

    /// <summary>
    /// Called when the behavior is added to an TextBox.
    /// </summary>
    protected override void OnSetup()
    {
        AssociatedObject.PreviewTextInput += OnPreviewTextInput;
        AssociatedObject.LostKeyboardFocus += OnLostKeyboardFocus;
        AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        AssociatedObject.KeyDown += OnKeyDown;
        DataObject.AddPastingHandler(AssociatedObject, OnPaste);
    }

    protected override void OnCleanup()
    {
        if (AssociatedObject != null)
        {
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
            AssociatedObject.LostKeyboardFocus -= OnLostKeyboardFocus;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            AssociatedObject.KeyDown -= OnKeyDown;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
        }
    }

    #region Eventhandlers

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // disable the space key, a space is never part of a valid number.
        if (e.Key == Key.Space)
        {
            e.Handled = true;
        }
    }

    private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        string currentText;
        if (m_TextBox.Text.Length < m_TextBox.CaretIndex)
        {
            currentText = m_TextBox.Text;
        }
        else
        {
            // Builds the candidate text. With a selection, the input replaces the selected range;
            // otherwise it is inserted at the caret. Example: text "12" with the caret at 1 and
            // input "5" gives "152", which parses, so the key is accepted.
            currentText = TreatSelectedText(out var selectedText) ? selectedText.Insert(m_TextBox.SelectionStart, e.Text) : m_TextBox.Text.Insert(m_TextBox.CaretIndex, e.Text);
        }
        var negativeSign = Culture.NumberFormat.NegativeSign;
        // A lone negative sign is let through when negatives are allowed, so the user can start
        // typing a negative number that doesn't parse yet.
        var valid = IsParsabelToNumber(currentText) || (AllowNegative && currentText == negativeSign);
        // When negatives are forbidden, any text containing the sign is rejected, even if it would
        // parse.
        if (!AllowNegative && currentText.Contains(negativeSign, StringComparison.Ordinal))
        {
            valid = false;
        }
        // Marking the event handled cancels the character.
        e.Handled = !valid;
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        // fire lost keyboard focus on enter button
        if (e.Key == Key.Return)
        {
            // Normalizes first, then raises LostFocus so listeners react as if focus had left;
            // keyboard focus itself does not move.
            HandleLostFocus();
            AssociatedObject.RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent, AssociatedObject));
        }
    }

    private void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        HandleLostFocus();
    }

    private void HandleLostFocus()
    {
        // Precedence for an empty value or a lone minus sign: Min, then EmptyValue, then (for the
        // lone sign only) a negative Max or else 0, then empty text. Example: Min unset,
        // EmptyValue unset, text "-", Max -5 gives "-5".
        if (string.IsNullOrWhiteSpace(m_TextBox.Text) || m_TextBox.Text == Culture.NumberFormat.NegativeSign)
        {
            if (Min.HasValue)
            {
                m_TextBox.Text = Min.Value.ToString(Culture);
            }
            else if (!string.IsNullOrEmpty(EmptyValue))
            {
                m_TextBox.Text = EmptyValue;
            }
            else if (m_TextBox.Text == Culture.NumberFormat.NegativeSign)
            {
                m_TextBox.Text = (Max.HasValue && Max.Value < 0) ? Max.Value.ToString(Culture) : 0.ToString(Culture);
            }
            else
            {
                m_TextBox.Text = string.Empty;
            }
            return;
        }
        // The parse result is ignored; if it fails, val stays 0 and that 0 is what gets truncated
        // and clamped.
        double.TryParse(m_TextBox.Text, NumberStyles.Float, Culture, out var val);
        if (NumberMode == NumberMode.Double)
        {
            CheckDecimalPlaces(val);
        }
        CheckMinMaxLimits(val);
    }

    private void CheckDecimalPlaces(double value)
    {
        try
        {
            // Works on the parsed value in invariant form, so the split always uses '.' whatever
            // Culture is.
            var elements = value.ToString(CultureInfo.InvariantCulture).Split('.');
            if (elements.Length > 1 && elements[1]?.Length > DecimalPlaces)
            {
                // Cuts the extra digits rather than rounding. Example: 3.14159 with DecimalPlaces
                // 2 gives "3.14", written back in Culture format.
                var val = double.Parse(elements[0] + "." + elements[1][..DecimalPlaces], CultureInfo.InvariantCulture);
                m_TextBox.Text = val.ToString(Culture);
            }
        }
        catch (Exception e)
        {
            // Any failure while rewriting the text is logged at debug level, and the text is left
            // as it was.
            CPDLogger.Debug(e, e.Message);
        }
    }

    private void CheckMinMaxLimits(double value)
    {
        // Min is checked before Max, and both checks use the original value. After a replacement,
        // the caret moves to the end of the new text.
        if (Min.HasValue)
        {
            if (value < Min.Value)
            {
                m_TextBox.Text = Min.Value.ToString(Culture);
                m_TextBox.CaretIndex = m_TextBox.Text.Length;
            }
        }
        if (Max.HasValue)
        {
            if (value > Max.Value)
            {
                m_TextBox.Text = Max.Value.ToString(Culture);
                m_TextBox.CaretIndex = m_TextBox.Text.Length;
            }
        }
    }

    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        if (e.DataObject.GetDataPresent(DataFormats.Text))
        {
            // Only the pasted text itself is tested, not the text it would produce once combined
            // with the current contents.
            var content = Convert.ToString(e.DataObject.GetData(DataFormats.Text), Culture);
            if (!IsParsabelToNumber(content))
            {
                e.CancelCommand();
            }
        }
        else
        {
            // Pastes with no text format, such as images or files, are always refused.
            e.CancelCommand();
        }
    }

    #endregion

    #region Helper Methods

    private bool IsParsabelToNumber(string text)
    {
        if (NumberMode == NumberMode.Double)
        {
            return double.TryParse(text, NumberStyles.Float, Culture, out _);
        }
        return int.TryParse(text, NumberStyles.Integer, Culture, out _);
    }

    /// <summary>
    /// Returns false when nothing is selected. Otherwise it returns true and gives the text with
    /// the selection removed. As a side effect, it shortens SelectionLength on the TextBox itself
    /// so the selection does not run past the end of the text.
    /// </summary>
    private bool TreatSelectedText(out string text)
    {
        text = null;
        if (m_TextBox.SelectionLength <= 0)
        {
            return false;
        }
        var length = m_TextBox.Text.Length;
        if (m_TextBox.SelectionStart >= length)
        {
            return true;
        }
        if (m_TextBox.SelectionStart + m_TextBox.SelectionLength >= length)
        {
            m_TextBox.SelectionLength = length - m_TextBox.SelectionStart;
        }
        text = m_TextBox.Text.Remove(m_TextBox.SelectionStart, m_TextBox.SelectionLength);
        return true;
    }

    #endregion
}
