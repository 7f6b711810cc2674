/*
 * Shows rule constraint violations for one Identifiable in a popup. Each Show call builds a fresh
 * RulesPopupViewModel over the injected popup service, marks it as opened by user input, loads the
 * violations and displays it.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer
{
    public class RulesViolationsPresenter : IRulesViolationsPresenter
    {
        private readonly IPopupService _popupService;

        public RulesViolationsPresenter(IPopupService popupService)
        {
            _popupService = popupService;
        }

        public void Show(Identifiable identifiable, IEnumerable<RuleConstraintViolation> ruleConstraintViolations)
        {
            var viewModel = new RulesPopupViewModel(_popupService)
            {
                OpenReason = RulesPopupOpenReason.UserInput
            };
            // Violations are loaded before Show is called, so the view model already holds them
            // when the popup opens.
            viewModel.RefreshViolations(identifiable, ruleConstraintViolations);
            viewModel.Show();
        }
    }
}
