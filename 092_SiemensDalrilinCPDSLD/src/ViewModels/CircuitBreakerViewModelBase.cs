/*
 * Base view model for a circuit breaker symbol: it places the symbol, sets its top and bottom
 * connection points, builds commands that navigate to the feeder device or to its short-circuit
 * limiter, and fills a list of text lines describing the breaker. The showProperties flag decides
 * both whether the text lines are filled at construction and whether the two navigation commands
 * can execute. SetPropertiesToDisplay only appends, so RaisePropertiesToDisplayChanged clears the
 * list before refilling it and then raises the change notification for the list.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using System.Windows;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class CircuitBreakerViewModelBase : SldComponentViewModel
    {
        private readonly INavigator m_DeviceNavigator;
        private readonly ITextProvider m_TextProvider;
        /// <summary>
        /// Set once in the constructor; used as the CanExecute result of both navigation commands.
        /// </summary>
        private protected readonly bool ShowProperties;
        private double m_PropertyTextBoxWidth;

        public UIElement CircuitBreakerIcon { get; set; }

        public ICircuitBreakerProperties CircuitBreakerProperties { get; set; }

        public bool IsFromMainCircuitView { get; set; }

        public IList<string> PropertiesToDisplay { get; } = new List<string>();

        public double PropertyTextBoxWidth
        {
            get => m_PropertyTextBoxWidth;
            set
            {
                m_PropertyTextBoxWidth = value;
                OnPropertyChanged();
            }
        }

        public Thickness CircuitBreakerMargin { get; set; }

        public ICommand NavigateCommand { get; set; }

        /// <summary>
        /// Navigates to the limiter device rather than the feeder device; with no navigator or no
        /// properties the call does nothing.
        /// </summary>
        public ICommand NavigateToLimiterCommand => new DelegateCommand(() => m_DeviceNavigator?.Navigate(CircuitBreakerProperties?.ShortCircuitLimiterDevice), () => ShowProperties);

        public string NavigateToLimiterHeader { get; set; }

        public CircuitBreakerViewModelBase(double left, double top, ICircuitBreakerProperties deviceProperties, INavigator navigator = null, ITextProvider textProvider = null,
            bool showProperties = false, double cbHeightFactor = 1)
        {
            Left = left;
            Top = top;
            CircuitBreakerProperties = deviceProperties;
            m_TextProvider = textProvider;
            ShowProperties = showProperties;
            // cbHeightFactor scales the standard height; the default of 1 keeps it unchanged.
            Height = SldConstants.CircuitBreakerHeight * cbHeightFactor;
            Width = SldConstants.CircuitBreakerWidth;
            AutomationIdProperties = "CircuitBreakerProperties";
            AutomationIdSymbol = "CircuitBreakerSymbol";
            m_DeviceNavigator = navigator;

            // Like the output, the input x adds left, so it is relative to the diagram.
            ConnectionPointInput = new Point((Width / 2) + left, top);
            ConnectionPointOutput = new Point((Width / 2) + left, top + Height);
            CircuitBreakerMargin = new Thickness(10, -10, 0, 0);
            // Executes only while ShowProperties is true; the target is the feeder device of the
            // breaker properties.
            NavigateCommand = new DelegateCommand(() => m_DeviceNavigator?.Navigate(CircuitBreakerProperties?.FeederDeviceProperties), () => ShowProperties);
            
            if (showProperties)
            {
                SetPropertiesToDisplay();
            }

            if (CircuitBreakerProperties != null)
            {
                // Each header is the GoTo text built with the device display name, and stays null
                // when that name is missing or no text provider was given.
                NavigateHeader = CircuitBreakerProperties.FeederDeviceProperties?.DisplayName != null ? m_TextProvider?.GetText("GoTo", CircuitBreakerProperties.FeederDeviceProperties.DisplayName) : null;
                NavigateToLimiterHeader =
                    CircuitBreakerProperties.ShortCircuitLimiterDevice?.DisplayName != null ? m_TextProvider?.GetText("GoTo", CircuitBreakerProperties.ShortCircuitLimiterDevice.DisplayName) : null;
            }
        }

        /// <summary>
        /// Appends, in this order: feeder display name, limiter order number with a /LI suffix if a
        /// limiter exists, feeder order number, and the nominal current line. With null properties
        /// nothing is added and a warning is logged.
        /// </summary>
        public virtual void SetPropertiesToDisplay()
        {
            if (CircuitBreakerProperties != null)
            {
                PropertiesToDisplay.Add(CircuitBreakerProperties.FeederDeviceProperties?.DisplayName);

                if (CircuitBreakerProperties.ShortCircuitLimiterDevice != null)
                {
                    PropertiesToDisplay.Add($"{CircuitBreakerProperties.ShortCircuitLimiterDevice.OrderNumber}/LI");
                }

                PropertiesToDisplay.Add(CircuitBreakerProperties.FeederDeviceProperties?.OrderNumber);


                // A null or non-positive nominal current gives the NoValue text, so the last line
                // reads In = followed by that text; otherwise the current is formatted with the
                // provider's culture.
                var nominalCurrentValue = CircuitBreakerProperties.NominalCurrent?.AsDouble() > 0
                                       ? CircuitBreakerProperties.NominalCurrent?.AsString(m_TextProvider?.GetCurrentCulture(), true)
                                       : m_TextProvider?.GetText("NoValue");
                PropertiesToDisplay.Add("In = " + nominalCurrentValue);
                PropertyDeviceConfigured = true;
            }
            else
            {
                CPDLogger.Warn($"Circuit breaker properties are null");
            }
        }
        internal virtual void RaisePropertiesToDisplayChanged()
        {
            // Clearing first keeps the refill from duplicating the lines already shown.
            PropertiesToDisplay.Clear();
            SetPropertiesToDisplay();
            OnPropertyChanged("PropertiesToDisplay");
        }
    }
}
