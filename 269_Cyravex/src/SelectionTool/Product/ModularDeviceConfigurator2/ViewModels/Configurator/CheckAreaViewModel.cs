// The modular-device configurator's check area (missing from the tree; written from MasterConfiguratorViewModel, which
// opens it for the rule violations or only for those to acknowledge): the violations that the rules raised for the
// configured device, with their texts.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Rule;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator
{
    /// <summary>
    /// Keeps the last set of violations that was raised and filters it again on every refresh by
    /// the current device and by ViolationType, so changing either needs no new rule run.
    /// </summary>
    public class CheckAreaViewModel : DetailsViewModelBase
    {
        private ConfiguratorCore _core;
        /// <summary>
        /// Starts empty, so a refresh before the first event shows nothing; each event replaces the
        /// whole set instead of adding to it.
        /// </summary>
        private List<RuleConstraintViolation> _raisedViolations = new List<RuleConstraintViolation>();

        public CheckAreaViewModel(ConfiguratorCore core) : base("MDC.CheckArea")
        {
            _core = core;
            RegistEvents();
        }

        public ViolationTypes ViolationType { get; private set; } = ViolationTypes.All;

        public ObservableCollection<ViolationItem> Violations { get; } = new ObservableCollection<ViolationItem>();

        /// <summary>Shows the violations of the given kind (a <see cref="ViolationTypes" />; all when none is given).</summary>
        public override void Refresh(object additionalInfos)
        {
            // Anything that is not a boxed ViolationTypes, null included, falls back to All.
            ViolationType = additionalInfos as ViolationTypes? ?? ViolationTypes.All;
            RaisePropertyChanged(nameof(ViolationType));
            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();
            Violations.Clear();
            var information = ServiceHelper.RuleViolationsInformationService;
            // Without a current device the id set is empty and every violation is filtered out; a
            // violation whose identifiable is null looks up a null id.
            var deviceIds = _core?.CurrentDevice == null ? new HashSet<string>() : information.GetAffectedIds(_core.CurrentDevice).ToHashSet();
            foreach (var violation in _raisedViolations.Where(violation => deviceIds.Contains(information.GetIdentifiable(violation)?.Id)))
            {
                var canAcknowledge = information.CanViolationAcknowledge(violation);
                // All keeps both kinds, OnlyAcknowledgement keeps only violations that can be
                // acknowledged, and OnlyNormalRule keeps only those that cannot.
                if ((ViolationType == ViolationTypes.OnlyAcknowledgement && !canAcknowledge) || (ViolationType == ViolationTypes.OnlyNormalRule && canAcknowledge))
                {
                    continue;
                }

                Violations.Add(new ViolationItem(violation, information.GetIdentifiableName(violation), information.GetRuleDescriptionText(violation),
                                                 information.GetRuleSolutionText(violation), canAcknowledge));
            }
        }

        private void OnRuleConstraintViolationsRaised(IEnumerable<RuleConstraintViolation> violations)
        {
            // ToList enumerates the raised sequence once and keeps a copy of it, so the stored set
            // does not follow later changes to the sender's sequence.
            _raisedViolations = violations.ToList();
            Refresh();
        }

        internal override void RegistEvents()
        {
            base.RegistEvents();
            // The handler is attached to the receiver from ServiceHelper, which keeps this view
            // model reachable and refreshing it until UnregistEvents removes the handler.
            ServiceHelper.ViolationReceiver.RuleConstraintViolationsRaised += OnRuleConstraintViolationsRaised;
        }

        internal override void UnregistEvents()
        {
            base.UnregistEvents();
            ServiceHelper.ViolationReceiver.RuleConstraintViolationsRaised -= OnRuleConstraintViolationsRaised;
        }

        public override void Dispose()
        {
            base.Dispose();
            Violations.Clear();
            // The stored violations and the core are dropped, so a later Refresh finds no device
            // and lists nothing.
            _raisedViolations.Clear();
            _core = null;
        }

        /// <summary>One violation as the area lists it.</summary>
        public class ViolationItem
        {
            public ViolationItem(RuleConstraintViolation violation, string identifiableName, string description, string solution, bool isAcknowledgement)
            {
                Violation = violation;
                IdentifiableName = identifiableName;
                Description = description;
                Solution = solution;
                IsAcknowledgement = isAcknowledgement;
            }

            public RuleConstraintViolation Violation { get; }

            public string IdentifiableName { get; }

            public string Description { get; }

            public string Solution { get; }

            public bool IsAcknowledgement { get; }
        }
    }
}
