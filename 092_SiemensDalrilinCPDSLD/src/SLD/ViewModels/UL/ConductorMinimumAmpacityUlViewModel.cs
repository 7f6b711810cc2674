// Missing type of this part, written from its callers (UlInfeedComponentCreator, InfeedUlViewModel): the text of the
// UL infeed's conductor minimum ampacity above the busbar.
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL
{
    /// <summary>
    /// Shows the minimum ampacity (UL 508A) that the data provider computes for the infeed's conductors.
    /// </summary>
    public class ConductorMinimumAmpacityUlViewModel : SldComponentViewModel
    {
        private readonly ICpdService m_CpdService;

        public string ConductorMinimumAmpacity { get; private set; }

        public ConductorMinimumAmpacityUlViewModel(double left, double top, InfeedUlModel infeed, ICpdService cpdService)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "ConductorMinimumAmpacityProperties";
            AutomationIdSymbol = "ConductorMinimumAmpacity";
            m_CpdService = cpdService;
            SetConductorMinimumAmpacity(infeed);
        }

        /// <summary>
        /// Computes the text again for the (changed) infeed and tells the view.
        /// </summary>
        internal void RaisePropertiesToDisplayChanged(InfeedUlModel infeed)
        {
            SetConductorMinimumAmpacity(infeed);
            OnPropertyChanged(nameof(ConductorMinimumAmpacity));
        }

        private void SetConductorMinimumAmpacity(InfeedUlModel infeed)
        {
            ConductorMinimumAmpacity = null;
            if (infeed != null && m_CpdService?.CpdDataProvider != null)
            {
                double ampacity = m_CpdService.CpdDataProvider.GetConductorMinimumAmpacityUl(infeed);
                ConductorMinimumAmpacity = ValueWithUnit.Create(ampacity, Unit.Ampere)
                    .AsString(m_CpdService.TextProvider?.GetCurrentCulture(), true);
            }
        }
    }
}
