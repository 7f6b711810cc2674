/*
 * Switches between two groups of field-data input options according to the selected target. One
 * group is hidden and the other is shown, so the two groups swap whenever the target changes
 * between Speed and DataVolume. Empty values and unrecognised targets leave every option's
 * visibility as it was.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class ToggleTargetOptionsVisibility : IdentTriggeredActionBase
    {
        public ToggleTargetOptionsVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { return EnumerableExtensions.Yield("SelectedTarget"); }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedTargetOption = RfidStructureHelper.GetGivenDataOption(model);
            // With no target chosen, visibility stays as it is, and neither group is forced into
            // view.
            if (!selectedTargetOption.HasValue)
            {
                return;
            }

            var target = selectedTargetOption.Value;
            // The Speed target hides DataVolume, ReadSpeed and WriteSpeed, and shows Speed,
            // ReadData and WriteData. The DataVolume target does the reverse. Any other value
            // changes nothing.
            if (target == "RfidConfigurator.FieldData.Target.Speed")
            {
                HideOptions(GetOptionsForSpeedCalculation(model));
                ShowOptions(GetOptionsForDataVolumeCalculations(model));
            }
            else if (target == "RfidConfigurator.FieldData.Target.DataVolume")
            {
                HideOptions(GetOptionsForDataVolumeCalculations(model));
                ShowOptions(GetOptionsForSpeedCalculation(model));
            }
        }

        /// <summary>
        /// The options are produced lazily, so each RfidStructureHelper lookup runs only while
        /// HideOptions or ShowOptions iterates. Every call to this method repeats the lookups.
        /// </summary>
        private IEnumerable<UserSelectionConfiguratorOptionalValueBase> GetOptionsForDataVolumeCalculations(IGraph model)
        {
            yield return RfidStructureHelper.GetSpeedOption(model);
            yield return RfidStructureHelper.GetReadDataOption(model);
            yield return RfidStructureHelper.GetWriteDataOption(model);
        }

        /// <summary>
        /// This is the partner group to the one above. The two groups share no option, so hiding
        /// one and showing the other never conflict.
        /// </summary>
        private IEnumerable<UserSelectionConfiguratorOptionalValueBase> GetOptionsForSpeedCalculation(IGraph model)
        {
            yield return RfidStructureHelper.GetDataVolumeOption(model);
            yield return RfidStructureHelper.GetReadSpeedOption(model);
            yield return RfidStructureHelper.GetWriteSpeedOption(model);
        }

        /// <summary>
        /// Only Visible is changed. The values the options hold are kept, so they come back if the
        /// target is switched again.
        /// </summary>
        private static void HideOptions(IEnumerable<UserSelectionConfiguratorOptionalValueBase> options)
        {
            foreach (var option in options)
            {
                option.Visible = false;
            }
        }

        private static void ShowOptions(IEnumerable<UserSelectionConfiguratorOptionalValueBase> options)
        {
            foreach (var option in options)
            {
                option.Visible = true;
            }
        }
    }
}
