// Missing type of this part, written from its callers (SingleLineDiagramLoadGroupIecViewModel, the compact load-group
// diagram of the report): the breaker that protects an IEC load group.
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC
{
    /// <summary>
    /// Lists the load-group breaker's name, order number and rated current.
    /// </summary>
    internal class LoadGroupIecCircuitBreakerViewModel : CircuitBreakerViewModelBase
    {
        /// <summary>
        /// Draws an IEC load group's breaker with the unfused breaker icon and, when asked, lists
        /// its name, order number and rated current. The constructor keeps the breaker and the text
        /// provider and fills the list only when showProperties is true.
        /// </summary>
        private readonly ILoadGroupCb m_LoadGroupCb;
        private readonly ITextProvider m_TextProvider;

        public LoadGroupIecCircuitBreakerViewModel(double left, double top, ILoadGroupCb loadGroupCb, ICpdService cpdService,
            bool showProperties)
            : base(left, top, null, cpdService?.Navigator, cpdService?.TextProvider, false)
        {
            m_LoadGroupCb = loadGroupCb;
            m_TextProvider = cpdService?.TextProvider;
            CircuitBreakerIcon = new CircuitBreakerUnfusedIcon();
            AutomationIdProperties = "LoadGroupCircuitBreakerProperties";
            AutomationIdSymbol = "LoadGroupCircuitBreakerSymbol";
            if (showProperties)
            {
                SetPropertiesToDisplay();
            }
        }

        /// <summary>
        /// Appends to PropertiesToDisplay without clearing it first.
        /// </summary>
        public override void SetPropertiesToDisplay()
        {
            // A null breaker leaves the list empty, so the symbol shows no texts.
            if (m_LoadGroupCb == null)
            {
                return;
            }

            PropertiesToDisplay.Add(m_LoadGroupCb.DisplayName);
            // A null or empty order number adds no line, so the list holds two or three entries.
            string orderNumber = m_LoadGroupCb.SelectedLoadGroupCbDeviceProperties?.OrderNumber;
            if (!string.IsNullOrEmpty(orderNumber))
            {
                PropertiesToDisplay.Add(orderNumber);
            }

            // A rated current that is null or not above zero shows the no-value text instead. For
            // example, 0 A gives "In = " followed by that text.
            PropertiesToDisplay.Add("In = " + (m_LoadGroupCb.LoadGroupCbRatedCurrent?.AsDouble() > 0
                ? m_LoadGroupCb.LoadGroupCbRatedCurrent.AsString(m_TextProvider?.GetCurrentCulture(), true)
                : m_TextProvider?.GetText("NoValue")));
        }
    }
}
