/*
 * Fills the diagnostics page when the "Root" trigger fires. The layer and evaluate options get
 * their choice lists from fixed constant lists. The update-articles option gets the software
 * update article numbers fetched through the service wrapper. The two constant-list options go
 * through SetAvailableValuesAndTrySelectValue, while the update articles go through
 * SetAvailableValuesAndSelectValue; both helpers are inherited from TriggeredAction.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class InitializeDiagnosticsPage
        : TriggeredAction
    {
        public InitializeDiagnosticsPage(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        /// <summary>
        /// Built once per instance as a one-element sequence, so "Root" is the only trigger key
        /// this action lists.
        /// </summary>
        public override IEnumerable<string> Triggers { get; } = "Root".Yield();

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var layer = model.GetDiagnosticsLayerOption();
            SetAvailableValuesAndTrySelectValue(layer, ConstantLists.DiagnosticsLayers);

            var evaluate = model.GetDiagnosticsEvaluateOption();
            SetAvailableValuesAndTrySelectValue(evaluate, ConstantLists.EvaluateOptions);

            var updateOption = model.GetDiagnosticsUpdateArticlesOption();
            var updateArticleNumbers = _serviceWrapper.GetSoftwareUpdateArticleNumber();
            SetAvailableValuesAndSelectValue(updateOption, updateArticleNumbers);
        }
        #endregion

        private
            readonly ServiceWrapper
            _serviceWrapper;
    }
}
