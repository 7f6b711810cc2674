/*
 * Provides a text box whose template must contain a clear button and an inner text box, and which
 * writes its Text binding back to the source more eagerly than the binding alone would.
 * OnApplyTemplate looks up both parts by name and wires the clear button; until then, text changes
 * are ignored. Each text change pushes the binding to its source. When ShowClear is set, it also
 * shows the clear button only while there is text. Clearing and pressing Enter push the binding as
 * well.
 */
using Cyravex.Windows;
using Cyravex.Windows.Controls.Button;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Base.Windows.SelectionTool.Controls.TextBox
{
    public class InputField : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// These are the names the template parts must carry; a missing or wrongly typed part makes
        /// OnApplyTemplate throw.
        /// </summary>
        private const string ClearButton = "InputField_Clear";
        private const string InputFieldText = "InputField_Text";
        public static readonly DependencyProperty ShowClearProperty = DependencyProperty.RegisterAttached("ShowClear", typeof(bool), typeof(InputField), new PropertyMetadata(true));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached("Watermark", typeof(string), typeof(InputField), new PropertyMetadata(string.Empty));
        private Cyravex.Windows.Controls.Button.IconButton _clearButton;
        private System.Windows.Controls.TextBox _inputFieldText;

        static InputField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InputField), new FrameworkPropertyMetadata(typeof(InputField)));
        }

        public bool ShowClear
        {
            get => (bool)GetValue(ShowClearProperty);
            set => SetValue(ShowClearProperty, value);
        }

        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        private T GetTemplateChild<T>(string childName) where T : FrameworkElement
        {
            T element = GetTemplateChild(childName) as T;
            if (element == null)
            {
                throw new Exception($"The template of {nameof(InputField)} need a {typeof(T)} with name '{childName}'.");
            }
            return element;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this._clearButton = this.GetTemplateChild<Cyravex.Windows.Controls.Button.IconButton>(ClearButton);
            this._clearButton.RegistControlEvent(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.OnClearButtonClick, true);
            this._inputFieldText = this.GetTemplateChild<System.Windows.Controls.TextBox>(InputFieldText);
        }

        /// <summary>
        /// Clears the inner template text box rather than this control's own text, then pushes this
        /// control's Text binding.
        /// </summary>
        private void OnClearButtonClick()
        {
            if (this._inputFieldText == null)
            {
                return;
            }
            this._inputFieldText.Clear();
            this.UpdateTextBinding();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Pressing Enter in a single-line field commits the text immediately.
            if (!this.AcceptsReturn && e.Key == Key.Return)
            {
                this.UpdateTextBinding();
            }
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // Before the template is applied nothing happens, including the base call, so the
            // TextChanged event is not raised then.
            if (this._clearButton == null)
            {
                return;
            }
            System.Windows.Data.BindingExpression bindingExpression = this.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
            // Pushes on every change, whatever UpdateSourceTrigger the binding declares; without a
            // binding this does nothing.
            bindingExpression?.UpdateSource();
            base.OnTextChanged(e);
            // With ShowClear false, the button's visibility is left as it is.
            if (!this.ShowClear)
            {
                return;
            }
            this._clearButton.Visibility = string.IsNullOrEmpty(this.Text) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void UpdateTextBinding()
        {
            System.Windows.Data.BindingExpression bindingExpression = this.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
            bindingExpression?.UpdateSource();
        }
    }
}
