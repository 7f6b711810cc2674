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
        public string ConductorMinimumAmpacity { get; }

        public ConductorMinimumAmpacityUlViewModel(double left, double top, InfeedUlModel infeed, ICpdService cpdService)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "ConductorMinimumAmpacityProperties";
            AutomationIdSymbol = "ConductorMinimumAmpacity";
            if (infeed != null && cpdService?.CpdDataProvider != null)
            {
                double ampacity = cpdService.CpdDataProvider.GetConductorMinimumAmpacityUl(infeed);
                ConductorMinimumAmpacity = ValueWithUnit.Create(ampacity, Unit.Ampere)
                    .AsString(cpdService.TextProvider?.GetCurrentCulture());
            }
        }
    }
}
