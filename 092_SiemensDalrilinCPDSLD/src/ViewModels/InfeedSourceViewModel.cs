/*
 * Holds the display state for the infeed source symbol of a single-line diagram. The constructor
 * fixes its size, automation ids and output connection point, copies the group name, and takes the
 * navigator and current culture from the service. It tolerates a null infeed or a null service.
 * RaisePropertiesToDisplayChanged clears the text list, calls the overridable
 * SetPropertiesToDisplay to refill it, and then raises one change notification for the list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class InfeedSourceViewModel : SldComponentViewModel
    {
        protected readonly ICpdService m_CpdService;
        protected readonly CultureInfo m_CurrentCulture;
        private readonly INavigator m_InfeedNavigator;
        private readonly InfeedBaseModel m_Infeed;

        internal InfeedSourceViewModel(InfeedBaseModel infeed, ICpdService cpdService, bool isFromMainCircuitModule)
        {
            m_Infeed = infeed;
            InfeedGroupName = m_Infeed?.GroupName;
            m_CpdService = cpdService;
            m_InfeedNavigator = m_CpdService?.Navigator;
            m_CurrentCulture = m_CpdService?.TextProvider?.GetCurrentCulture();
            IsFromMainCircuitModule = isFromMainCircuitModule;
            Height = SldConstants.InfeedSourceHeight;
            Width = SldConstants.InfeedSourceWidth;
            AutomationIdProperties = "InfeedSourceProperties";
            AutomationIdSymbol = "InfeedSourceView";
            // The output point is at the symbol's right edge and bottom. It is computed once here
            // from the value Top has at construction time.
            ConnectionPointOutput = new Point(SldConstants.InfeedSourceWidth, Top + Height);
        }

        public string InfeedGroupName { get; set; }

        public bool IsFromMainCircuitModule { get; set; }

        public ICommand NavigateToInfeed =>
            new DelegateCommand(() =>
            {
                if (m_Infeed != null)
                {
                    m_InfeedNavigator?.Navigate(m_Infeed);
                }
            });

        public UIElement InfeedImage { get; set; }

        public IList<string> PropertiesToDisplay { get; } = new List<string>();

        internal virtual void SetPropertiesToDisplay()
        {
            // A null infeed adds a null entry rather than skipping it.
            PropertiesToDisplay.Add(m_Infeed?.GroupName);
        }

        internal void RaisePropertiesToDisplayChanged()
        {
            PropertiesToDisplay.Clear();
            SetPropertiesToDisplay();
            OnPropertyChanged(nameof(PropertiesToDisplay));
        }
    }
}
