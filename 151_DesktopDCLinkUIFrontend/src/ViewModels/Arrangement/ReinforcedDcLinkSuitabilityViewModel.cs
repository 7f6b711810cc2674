/*
 * Shows one suitability row that compares the actual and the needed number of reinforced DC link
 * bridge packs. While validation runs, it instead marks the rows already shown as pending.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons;
using Shared.DCLink.DomainServices.Arrangement.Validation;
using Desktop.Common.UI.Frontend;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Arrangement;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public class ReinforcedDcLinkSuitabilityViewModel : SuitabilityViewModelBase
    {
        public ReinforcedDcLinkSuitabilityViewModel(ISizerDesktopGlobalization globalization) : base(globalization)
        {
        }

        public void Refresh(
            bool arrangementIsPending,
            ReinforcedBridgesState bridges)
        {
            // Null bridges leave the current display untouched.
            if (bridges == null)
            {
                return;
            }

            // While validation is pending, the earlier rows stay visible but flagged, and the busy
            // indicator is on.
            if (arrangementIsPending)
            {
                BusyIndicatorIsVisible = true;
                foreach (var suitability in SuitabiltyCollection)
                {
                    suitability.IsPending = true;
                }

                return;
            }

            // For example, 2 actual and 3 needed packs become the texts "2" and "3", with an icon
            // chosen from the validation result.
            var model = new SuitabilityDetailModel(
                "Sizer_ID_NumberOfReinforcedDcLinkBridges",
                bridges.ActualPackCount.ToString(),
                bridges.NeededPackCount.ToString(),
                "Sizer_ID_Pack_Unit",
                new ImageProvider(Globalization)
                .GetDimensioningIcon4Result(bridges.ValidationResult));

            // The backing collection is reduced to this single new row, and the change is raised
            // by name so bindings read it again.
            _suitabiltyCollection.Clear();
            _suitabiltyCollection.Add(model);
            BusyIndicatorIsVisible = false;
            OnPropertyChanged(nameof(SuitabiltyCollection));
        }
    }
}
