// Missing type of this part, written from the callers of its IEC and UL forms (the infeed component creators and the
// infeed view models): the infeed's main switch drawn as a breaker with its device texts.
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common
{
    /// <summary>
    /// Lists the main switch's name, order number and rated current; the infeed view model hands in the changed main
    /// switch and asks for the texts again after a project change.
    /// </summary>
    internal class MainSwitchCircuitBreakerViewModel : CircuitBreakerViewModelBase
    {
        private readonly ITextProvider m_TextProvider;
        private IMainSwitch m_MainSwitch;

        protected MainSwitchCircuitBreakerViewModel(double left, double top, IMainSwitch mainSwitch, ICpdService cpdService,
            double cbHeightFactor)
            : base(left, top, null, cpdService?.Navigator, cpdService?.TextProvider, false, cbHeightFactor)
        {
            m_TextProvider = cpdService?.TextProvider;
            m_MainSwitch = mainSwitch;
            AutomationIdProperties = "MainSwitchProperties";
            AutomationIdSymbol = "MainSwitchSymbol";
            SetPropertiesToDisplay();
        }

        public void UpdateMainSwitchModel(IMainSwitch mainSwitch)
        {
            m_MainSwitch = mainSwitch;
        }

        public override void SetPropertiesToDisplay()
        {
            if (m_MainSwitch == null)
            {
                return;
            }

            PropertiesToDisplay.Add(m_MainSwitch.DisplayName);
            string orderNumber = m_MainSwitch.SelectedMainSwitchDeviceProperties?.OrderNumber;
            if (!string.IsNullOrEmpty(orderNumber))
            {
                PropertiesToDisplay.Add(orderNumber);
            }

            PropertiesToDisplay.Add("In = " + (m_MainSwitch.MainSwitchRatedCurrent?.AsDouble() > 0
                ? m_MainSwitch.MainSwitchRatedCurrent.AsString(m_TextProvider?.GetCurrentCulture(), true)
                : m_TextProvider?.GetText("NoValue")));
            PropertyDeviceConfigured = m_MainSwitch.SelectedMainSwitchDeviceProperties != null;
        }
    }
}
