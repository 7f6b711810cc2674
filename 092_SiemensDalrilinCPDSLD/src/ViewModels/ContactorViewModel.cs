/*
 * Builds the view model for a contactor symbol: it sizes and places the symbol with top and bottom
 * connection points, takes its navigator and GoTo header text from the optional service, and, when
 * properties are shown and feeder data exists, adds the type icon and the device's name and order
 * number as text lines. Its navigation command opens the feeder device and can execute only when
 * properties are shown.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class ContactorViewModel : SldComponentViewModel
    {
        private readonly INavigator m_DeviceNavigator;
        private readonly bool m_ShowProperties;

        public UIElement ContactorIcon { get; set; }

        public UIElement ContactorTypeIcon { get; set; }

        public ICpdFeederDeviceProperties FeederDeviceProperties { get; set; }

        /// <summary>
        /// Executes only when showProperties was true at construction; with no service there is no
        /// navigator and executing does nothing.
        /// </summary>
        public ICommand NavigateCommand => new DelegateCommand(() => m_DeviceNavigator?.Navigate(FeederDeviceProperties), () => m_ShowProperties);

        public List<string> PropertiesToDisplay { get; set; } = new ();

        public ContactorViewModel(double left, double top, UIElement contactorIcon, UIElement contactorTypeIcon, ICpdFeederDeviceProperties feederProperties,
                                  ICpdService cpdService = null, bool showProperties = false, string automationId = "")
        {
            Left = left;
            Top = top;
            FeederDeviceProperties = feederProperties;
            Width = SldConstants.ContactorWidth;
            Height = SldConstants.ContactorHeight;
            m_ShowProperties = showProperties;
            // An explicit automation id wins; an empty or null one falls back to one derived from
            // the icon.
            AutomationIdProperties = string.IsNullOrEmpty(automationId) ? GetDefaultAutomationId(contactorIcon) : automationId;
            ConnectionPointInput = new Point(Width / 2 + left, top);
            ConnectionPointOutput = new Point(Width / 2 + left, top + Height);
            m_DeviceNavigator = cpdService?.Navigator;
            ContactorIcon = contactorIcon;
            // The type icon is kept only in this case, so it stays null when properties are hidden
            // or feeder data is missing.
            if (showProperties && feederProperties != null)
            {
                ContactorTypeIcon = contactorTypeIcon;
                SetPropertiesToDisplay();
            }

            NavigateHeader = FeederDeviceProperties?.DisplayName != null ? cpdService?.TextProvider?.GetText("GoTo", FeederDeviceProperties?.DisplayName) : null;
        }

        private static string GetDefaultAutomationId(UIElement contactorIcon)
        {
            return contactorIcon != null ? $"{contactorIcon}Properties" : $"ContactorProperties";
        }

        /// <summary>
        /// Each call appends two more lines without clearing, and marks the device as configured.
        /// </summary>
        public void SetPropertiesToDisplay()
        {
            if (FeederDeviceProperties != null)
            {
                PropertiesToDisplay.Add(FeederDeviceProperties.DisplayName);
                PropertiesToDisplay.Add(FeederDeviceProperties.OrderNumber);
                PropertyDeviceConfigured = true;
            }
            else
            {
                CPDLogger.Warn($"Contactor properties are null");
            }
        }
    }
}
