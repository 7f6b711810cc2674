/*
 * Groups the input models of one mechanical data section under a key. Only when the controller's
 * ObjectsEditorVisibleGroup equals that key does it create an ObjectsSummaryViewModel, and if
 * object editor data already exists it also disables every input. Initialize and Deinitialize act
 * only for that group. They attach and detach the MechanicalDataChanged handler and forward the
 * calls to the summary, which the handler keeps fed with the controller's read-only mechanical
 * data.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels.Models;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class MechanicalDataUIModel : IViewModel
    {
        private readonly ConfigurationController _configurationController = null;
        /// <summary>
        /// Fixed in the constructor; it gates Initialize, Deinitialize and the creation of
        /// ObjectsSummaryViewModel, which stays null when this is false.
        /// </summary>
        private readonly bool _objectEditorVisible;
        public string Key { get; set; }
        public List<MechanicalDataInputModel> Inputs { get; set; }
        public ObjectsSummaryViewModel ObjectsSummaryViewModel { get; }

        public MechanicalDataUIModel(
            string key,
            List<MechanicalDataInputModel> inputs,
            ConfigurationController configurationController,
            Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService popupService,
            IMechanicalSystem mechanicalSystemAdapter,
            ISizerGlobalization globalization,
            ISS_CalculateObjectData calculateObjectDataService)
        {
            Key = key;
            Inputs = inputs;
            _configurationController = configurationController;
            _objectEditorVisible = _configurationController?.ObjectsEditorVisibleGroup == key;
            // A null controller counts as having no object editor data.
            var objectEditorHasData = _configurationController?.ObjectsEditorDataExists ?? false;

            if (_objectEditorVisible)
            {
                ObjectsSummaryViewModel = new ObjectsSummaryViewModel(
                popupService,
                mechanicalSystemAdapter,
                globalization,
                calculateObjectDataService,
                configurationController);

                // Without existing object editor data the inputs stay enabled for manual entry.
                if (!objectEditorHasData)
                {
                    return;
                }

                foreach (var input in inputs)
                {
                    input.IsEnabled = false;
                }
            }
        }

        public void Initialize()
        {
            if (!_objectEditorVisible)
            {
                return;
            }

            // The handler is attached before the summary is initialized and is detached again in
            // Deinitialize, so a group that goes through Initialize and Deinitialize holds no
            // subscription afterwards.
            _configurationController.MechanicalDataChanged += OnParametersHaveChanged;
            ObjectsSummaryViewModel.Initialize();
        }

        public void Deinitialize()
        {
            if (!_objectEditorVisible)
            {
                return;
            }

            _configurationController.MechanicalDataChanged -= OnParametersHaveChanged;
            ObjectsSummaryViewModel.Deinitialize();
        }

        private void OnParametersHaveChanged(object sender, EventArgs e)
        {
            // Only the read-only entries of the current mechanical data reach the summary.
            ObjectsSummaryViewModel.ParametersChanged(_configurationController.GetMechanicalData().Where(x => x.IsReadOnly).ToList());
        }
    }
}
