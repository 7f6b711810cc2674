/*
 * Turns content changes of a target ContentControl into a short busy period. When TargetControl is
 * set, a value-changed handler is moved from the old target to the new one; each content change
 * sets IsBusy, then after a Render-priority dispatcher pass either clears it at once (zero
 * BusyDelay) or starts a timer whose tick clears it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cyravex.Base.Ui.Controls.BusyIndicator
{
    public class RenderingBusyIndicator : BusyIndicator
    {
        /// <summary>
        /// Default BusyDelay: 0.2 s, i.e. 200 ms.
        /// </summary>
        private const double DefaultBusyDelaySeconds = 0.2;

        public static readonly DependencyProperty TargetControlProperty = DependencyProperty.Register("TargetControl",
            typeof(ContentControl), typeof(RenderingBusyIndicator), new PropertyMetadata(null, OnTargetControlPropertyChanged));


        public static readonly DependencyProperty BusyDelayProperty = DependencyProperty.Register("BusyDelay",
            typeof(TimeSpan), typeof(BusyIndicator), new PropertyMetadata(TimeSpan.FromSeconds(DefaultBusyDelaySeconds)));

        /// <summary>
        /// One timer per instance, reused for every content change; its Tick runs
        /// OnBusyDelayElapsed.
        /// </summary>
        private readonly DispatcherTimer _busyDelay = new DispatcherTimer();

        public RenderingBusyIndicator()
        {
            _busyDelay.Tick += OnBusyDelayElapsed;
        }

        public TimeSpan BusyDelay
        {
            get => (TimeSpan) GetValue(BusyDelayProperty);
            set => SetValue(BusyDelayProperty, value);
        }

        public ContentControl? TargetControl
        {
            get => (ContentControl?)GetValue(TargetControlProperty);
            set => SetValue(TargetControlProperty, value);
        }

        private void ContentChangedHandler(object? sender, EventArgs? args)
        {
            var contentControl = sender as ContentControl;
            // Set before the sender check; when the sender is not a ContentControl, nothing here
            // clears it again.
            IsBusy = true;

            if (contentControl == null)
                return;
            // Queued at Render priority, so pending Normal and DataBind work runs first; with the
            // default delay the flag clears about 200 ms after this pass.
            contentControl.Dispatcher.BeginInvoke(() =>
            {
                if (BusyDelay.Equals(TimeSpan.Zero))
                {
                    IsBusy = false;
                }
                else
                {
                    _busyDelay.Interval = BusyDelay;
                    _busyDelay.Start();
                }
            }, DispatcherPriority.Render);
        }

        private void OnBusyDelayElapsed(object? sender, EventArgs args)
        {
            // Stopping first makes each start fire only one tick.
            _busyDelay.Stop();
            IsBusy = false;
        }

        private static void OnTargetControlPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
        {
            DependencyPropertyDescriptor contentPropertyDesc =
                DependencyPropertyDescriptor.FromProperty(ContentProperty, typeof(ContentPresenter));

            if (!(depObject is RenderingBusyIndicator busyIndicator))
                return;

            // Detaching from the old target keeps a replaced control from still raising IsBusy.
            if (args.OldValue is ContentControl oldTargetControl)
                contentPropertyDesc.RemoveValueChanged(oldTargetControl, busyIndicator.ContentChangedHandler);

            if (!(args.NewValue is ContentControl newTargetControl))
                return;

            // A null new value leaves no target attached.
            contentPropertyDesc.AddValueChanged(newTargetControl, busyIndicator.ContentChangedHandler);
        }
    }
}
