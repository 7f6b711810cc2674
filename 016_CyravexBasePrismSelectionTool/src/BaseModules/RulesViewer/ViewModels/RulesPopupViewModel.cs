/*
 * View model of the modal rules popup. It keeps the violations for an optional element, filters
 * them with a settable predicate and hands them to a RulesContentViewModel. It subscribes to the
 * violation receiver on construction and unsubscribes in Dispose. In dialog mode each raised batch
 * opens a new popup instance. Otherwise, errors whose UnHandled flag is false are tracked and
 * shown in a new popup, and the current content is updated. Closing while the content has errors
 * reverts the transaction unless the popup was opened for a solution.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Windows.Prism.Popup;
using Cyravex.ServiceLocation;

#endregion

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels
{
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class RulesPopupViewModel : BasePopupViewModel, IRulesPopupPresenter
    {
        private readonly IPopupService _popupService;
        private readonly IRuleViolationsInformationService? _ruleViolationsInformationService;
        private readonly IViolationReceiver? _violationReceiver;

        private Identifiable? _identifiable;

        private IEnumerable<RuleConstraintViolation>? _ruleConstraintViolations;

        private RulesContentViewModel? _rulesContentViewModel;

        public RulesPopupOpenReason OpenReason { get; set; } = RulesPopupOpenReason.RuleViolation;

        private IRuleViolationTrackingService? _trackingService;

        /// <summary>
        /// Accepts everything by default; it is applied when violations are refreshed and when a
        /// raised batch updates the content.
        /// </summary>
        public Func<RuleConstraintViolation, bool> Filter { get; set; } =
            violation => true;

        public bool ShowEmptyPopup { get; set; } = true;


        public RulesPopupViewModel(IPopupService popupService)
        {
            _popupService = popupService;
            _ruleViolationsInformationService =
                ServiceLocator.Current.GetInstance<IRuleViolationsInformationService>();
            _violationReceiver =
                ServiceLocator.Current.GetInstance<IViolationReceiver>();
            // Every instance subscribes, including the popups it creates for raised batches;
            // Dispose removes the handler.
            _violationReceiver.RuleConstraintViolationsRaised += OnErrorRuleViolationChanged;

            _trackingService =
                ServiceLocator.Current.GetInstance<IRuleViolationTrackingService>();
        }

        public RulesContentViewModel? RulesContentViewModel
        {
            get => _rulesContentViewModel;
            // Calls Reset on the outgoing content view model before replacing it.
            private set
            {
                if (Equals(value, _rulesContentViewModel))
                {
                    return;
                }

                _rulesContentViewModel?.Reset();
                _rulesContentViewModel = value;
                OnPropertyChanged();
            }
        }

        private void OnCloseActionCalled()
        {
            ClosePopup(PopupCloseStates.Closed);
        }

        protected override void OnCloseCommandExecute()
        {
            // The transaction is reverted only when the content reports an error and the popup was
            // not opened on solution open; this runs before the base close.
            if (RulesContentViewModel != null && RulesContentViewModel.ErrorExists() &&
                OpenReason != RulesPopupOpenReason.SolutionOpen)
            {
                _ruleViolationsInformationService!.RevertTransaction();
            }

            base.OnCloseCommandExecute();
        }

        private void OnErrorRuleViolationChanged(
            IEnumerable<RuleConstraintViolation> ruleConstraintViolations)
        {
            // When an element is set, the raised batch is replaced by the receiver's violations
            // for that element.
            if (_identifiable != null)
            {
                ruleConstraintViolations =
                    _violationReceiver!.GetRuleConstraintViolations(_identifiable);
            }

            // In dialog mode a new popup shows the whole batch, and this instance's content is not
            // updated.
            if (ShowRuleViolationsInDialog)
            {
                RulesPopupViewModel viewModel = new RulesPopupViewModel(_popupService);
                viewModel.RefreshViolations(_identifiable, ruleConstraintViolations);
                viewModel.Show();
                return;
            }

            // Materialized once, so the error query and the content update do not enumerate the
            // source twice.
            IList<RuleConstraintViolation> violations =
                ruleConstraintViolations as IList<RuleConstraintViolation> ??
                ruleConstraintViolations.ToList();
            List<RuleConstraintViolation> errors = violations
                .Where(violation => violation.RuleType == "Error" && !violation.UnHandled)
                .ToList();
            // Matching errors are tracked and shown in a new popup; the current content still
            // receives the whole batch filtered by Filter.
            if (errors.Any())
            {
                _trackingService!.TrackViolations(errors);
                RulesPopupViewModel viewModel = new RulesPopupViewModel(_popupService);
                viewModel.RefreshViolations(_identifiable, errors);
                viewModel.Show();
            }
            RulesContentViewModel?.UpdateViolations(violations.Where(Filter));
        }

        protected override void RefreshCommands()
        {
            base.RefreshCommands();
            RulesContentViewModel!.RefreshCommands();
        }

        public void Show()
        {
            // In dialog mode nothing opens when there is neither an element nor any violation.
            if (ShowRuleViolationsInDialog && _identifiable == null && (_ruleConstraintViolations == null 
                || !_ruleConstraintViolations.Any()))
            {
                return;
            }
            
            // With ShowEmptyPopup false, the popup opens only when violations exist, which
            // requires RefreshViolations to have set them first.
            if (ShowEmptyPopup)
            {
                _popupService?.ShowModal<RulesPopup>(this);
            }
            else
            {
                if (_ruleConstraintViolations.Any())
                {
                    _popupService?.ShowModal<RulesPopup>(this);
                }
            }
        }

        public bool ShowRuleViolationsInDialog { get; set; }

        public override void Dispose()
        {
            RulesContentViewModel?.Reset();
            RulesContentViewModel = null;
            _violationReceiver!.RuleConstraintViolationsRaised -= OnErrorRuleViolationChanged;
            base.Dispose();
        }

        public void RefreshViolations(Identifiable? identifiable,
            IEnumerable<RuleConstraintViolation>? ruleConstraintViolations)
        {
            // A null sequence throws ArgumentNullException from Where. Filter is applied here and
            // again in the overload, so the predicate can run more than once per violation.
            RefreshViolations(identifiable, null, ruleConstraintViolations.Where(Filter));
        }

        public void RefreshViolations(Identifiable? identifiable, Identifiable? module,
            IEnumerable<RuleConstraintViolation>? ruleConstraintViolations)
        {
            _identifiable = identifiable;
            _ruleConstraintViolations = ruleConstraintViolations;
            
            // Each refresh builds a new content view model and wires its close action to this
            // popup, so closing from the content closes the popup with the Closed state.
            RulesContentViewModel =
                new RulesContentViewModel(_ruleConstraintViolations.Where(Filter));
            RulesContentViewModel.CloseAction += OnCloseActionCalled;
        }
    }
}
