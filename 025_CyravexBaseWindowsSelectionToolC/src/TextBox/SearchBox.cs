/*
 * Provides a search text box that delays writing its Text binding to the source until typing
 * pauses. The template must contain a clear button, a glass icon and an inner text box, which
 * OnApplyTemplate looks up by name. Each text change restarts a one-shot timer of DelayTime
 * milliseconds. The timer's callback pushes the binding on the UI thread, but only for bindings
 * that TriggerTimeDelay accepts. Pressing Enter or clicking the glass pushes at once through
 * UpdateTextBinding, and the clear button clears the inner text box.
 */
using Cyravex.Windows;
using Cyravex.Windows.Controls.Button;
using Cyravex.Windows.Controls.Icons;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Cyravex.Base.Windows.SelectionTool.Controls.TextBox
{
    public class SearchBox : System.Windows.Controls.TextBox
    {
        private const string ClearButton = "SearchBox_Clear";
        private const string SearchBoxText = "SearchBox_Text";
        private const string SearchBoxGlass = "SearchBox_Glass";
        /// <summary>
        /// The default is 667 ms, so typing a, b and c 200 ms apart pushes once, 667 ms after c.
        /// </summary>
        public static readonly DependencyProperty DelayTimeProperty = DependencyProperty.Register("DelayTime", typeof(int), typeof(SearchBox), new UIPropertyMetadata(667));
        public static readonly DependencyProperty ShowClearProperty = DependencyProperty.RegisterAttached("ShowClear", typeof(bool), typeof(SearchBox), new PropertyMetadata(true));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached("Watermark", typeof(string), typeof(SearchBox), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty SuffixProperty = DependencyProperty.RegisterAttached("Suffix", typeof(string), typeof(SearchBox), new PropertyMetadata(string.Empty));
        private Timer _delayTimer;
        private Cyravex.Windows.Controls.Button.IconButton _clearButton;
        private System.Windows.Controls.TextBox _searchBoxText;

        static SearchBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchBox), new FrameworkPropertyMetadata(typeof(SearchBox)));
        }

        public int DelayTime
        {
            get => (int)GetValue(DelayTimeProperty);
            set => SetValue(DelayTimeProperty, value);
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

        public string Suffix
        {
            get => (string)GetValue(SuffixProperty);
            set => SetValue(SuffixProperty, value);
        }

        private T GetTemplateChild<T>(string childName) where T : FrameworkElement
        {
            T element = GetTemplateChild(childName) as T;
            if (element == null)
            {
                throw new Exception($"The template of {nameof(SearchBox)} need a {typeof(T)} with name '{childName}'.");
            }
            return element;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this._clearButton = this.GetTemplateChild<Cyravex.Windows.Controls.Button.IconButton>(ClearButton);
            this._clearButton.RegistControlEvent(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.OnClearButtonClick, true);
            // Only a left-button release on the glass icon counts as a click.
            this.GetTemplateChild<SvgIcon>(SearchBoxGlass).RegistControlEvent(MouseLeftButtonUpEvent, this.OnSearchBoxGlassClick, true);
            this._searchBoxText = this.GetTemplateChild<System.Windows.Controls.TextBox>(SearchBoxText);
        }

        private void OnClearButtonClick()
        {
            if (this._searchBoxText == null)
            {
                return;
            }
            this._searchBoxText.Clear();
            // Only when DelayTime is int.MaxValue, a timer due after about 24.9 days, does
            // clearing push the binding here; otherwise this method pushes nothing.
            if (DelayTime != int.MaxValue)
            {
                return;
            }
            UpdateTextBinding();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Pressing Enter in a single-line box pushes at once; a timer that is already pending
            // is not cancelled and pushes again when due.
            if (!AcceptsReturn)
            {
                if (e.Key == Key.Return || e.Key == Key.Return)
                {
                    UpdateTextBinding();
                }
            }
            base.OnKeyDown(e);
        }

        private void OnSearchBoxGlassClick()
        {
            // If the inner text box is empty, the glass click does nothing.
            if (string.IsNullOrEmpty(_searchBoxText?.Text))
            {
                return;
            }
            this.UpdateTextBinding();
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            if (this._clearButton == null)
            {
                return;
            }
            System.Windows.Data.BindingExpression bindingExpression = this.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
            // Only bindings that do not update on every change get the delay; PropertyChanged
            // bindings already push on their own.
            if (TriggerTimeDelay(bindingExpression))
            {
                // Disposing the previous timer is what restarts the wait on each keystroke.
                _delayTimer?.Dispose();
                Timer timer = null;
                // The local variable lets the callback dispose its own timer, which fires once
                // because the period is Timeout.Infinite.
                timer = new Timer(delayTimer =>
                {
                    // This is checked again when the timer fires, because the binding may have
                    // been cleared or deactivated while waiting.
                    if (TriggerTimeDelay(bindingExpression))
                    {
                        // UpdateSource must run on the UI thread, so the call is marshalled
                        // through the Dispatcher.
                        Dispatcher.Invoke(() => bindingExpression?.UpdateSource());
                    }
                    timer?.Dispose();
                }, null, DelayTime, Timeout.Infinite);
                _delayTimer = timer;
            }
            base.OnTextChanged(e);
            if (!ShowClear)
            {
                return;
            }
            this._clearButton.Visibility = string.IsNullOrEmpty(Text) ? Visibility.Collapsed : Visibility.Visible;
        }

        private static bool TriggerTimeDelay(System.Windows.Data.BindingExpression binding)
        {
            // Returns true only with a data item, an active status and a parent binding whose
            // trigger is not PropertyChanged; a null binding returns false.
            return binding?.DataItem != null && binding.Status == BindingStatus.Active && binding.ParentBinding != null && !(binding.ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.PropertyChanged);
        }

        private void UpdateTextBinding()
        {
            System.Windows.Data.BindingExpression bindingExpression = this.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
            if (TriggerTimeDelay(bindingExpression) && bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }
    }
}
