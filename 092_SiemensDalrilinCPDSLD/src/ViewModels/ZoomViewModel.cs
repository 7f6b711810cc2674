/*
 * Holds the diagram zoom factor between 0.1 and 2 in steps of 0.1, with commands to step it up or
 * down and to fit the infeed diagram to the main window. Every set rounds to one decimal and
 * passes the value to the UpdateZoomValue callback before notifying the view. Fit to screen needs
 * InfeedWidth and InfeedHeight set first, since it divides the free window space by them.
 */
using Siemens.Dalrilin.CPD.Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class ZoomViewModel : ViewModelBase
    {
        private double m_Value;
        private ICommand m_IncreaseCommand;
        private ICommand m_DecreaseCommand;
        private ICommand m_FitToScreenCommand;
        private double m_InfeedWidth;
        private double m_InfeedHeight;
        /// <summary>
        /// Receives each new zoom value; may be left null.
        /// </summary>
        internal Action<double> UpdateZoomValue;

        public double Minimum { get; }
        public double Maximum { get; }
        public double Step { get; }
        /// <summary>
        /// Each command can execute only while one more step stays within the range.
        /// </summary>
        public ICommand IncreaseCommand => m_IncreaseCommand ??= new DelegateCommand(() => Value += Step, () => m_Value + Step <= Maximum);

        public ICommand DecreaseCommand => m_DecreaseCommand ??= new DelegateCommand(() => Value -= Step, () => m_Value - Step >= Minimum);

        public ICommand FitToScreenCommand => m_FitToScreenCommand ??= new DelegateCommand(OnFitToScreenClick);

        public double Value
        {
            get => m_Value;
            set
            {
                m_Value = Math.Round(value, 1);
                SetPreviousZoomValue();
                OnPropertyChanged();
            }
        }

        public double InfeedWidth
        {
            get => m_InfeedWidth;
            set
            {
                m_InfeedWidth = value;
                OnPropertyChanged();
            }
        }

        public double InfeedHeight
        {
            get => m_InfeedHeight;
            set
            {
                m_InfeedHeight = value;
                OnPropertyChanged();
            }
        }

        public string TextId { get; } = "FitToScreen";

        public ZoomViewModel(double infeedWidth)
        {
            Minimum = 0.1;
            Maximum = 2;
            Step = 0.1;
            InfeedWidth = infeedWidth;
            m_Value = Value;
        }

        private void OnFitToScreenClick()
        {
            var zoomPanelHeight = 220;
            var otherComponentsWidth = 260;
            var mainWindowHeight = Application.Current?.MainWindow?.ActualHeight ?? 0;
            var mainWindowWidth = Application.Current?.MainWindow?.ActualWidth ?? 0;
            var availableHeight = mainWindowHeight - zoomPanelHeight;

            // The width of other components in the interface
            var availableWidth = mainWindowWidth - otherComponentsWidth;

            // Both scales are cut down to one decimal: 800 free height over a 500 high infeed is
            // 1.6; 1200 free width over a 2000 wide infeed is 0.6, and the smaller, 0.6, wins.
            var scaleHeight = Math.Truncate(Math.Round(availableHeight / m_InfeedHeight, 2) * 10) / 10.0;
            var scaleWidth = Math.Truncate(availableWidth / m_InfeedWidth * 10) / 10.0;
            var fitToScreenzoomValue = scaleWidth < scaleHeight ? scaleWidth : scaleHeight;

            // Fitting never zooms past 1; with no main window the sizes fall back to 0, the free
            // space goes negative and, for positive infeed sizes, Minimum is used.
            if (fitToScreenzoomValue <= Minimum)
            {
                Value = Minimum;
            }
            else
            {
                Value = fitToScreenzoomValue >= 1 ? 1 : fitToScreenzoomValue;
            }

            SetPreviousZoomValue();
        }

        private void SetPreviousZoomValue()
        {
            UpdateZoomValue?.Invoke(Value);
        }
    }
}
