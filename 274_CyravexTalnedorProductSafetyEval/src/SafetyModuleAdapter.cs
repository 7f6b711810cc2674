/*
 * Wraps a plugin module, forwarding its icon, title, sub modules, visibility and change and hide
 * callbacks, and adds a popup listing rule violations for the module. At most one popup is open at
 * a time. ShowViolations creates it and subscribes to the popup close and violation events. The
 * close handler unsubscribes both and clears the field, so the next call can open a fresh popup.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Rule;
using Cyravex.Windows.Prism.Popup;

using System.ComponentModel;
using System.Globalization;

public sealed class SafetyModuleAdapter : GeneralPluginModule, IModuleViolationsViewer
{
    private readonly GeneralPluginModule _module;
    private readonly IPopupService _popupService;
    private readonly IViolationReceiver _receiver;
    private RulesPopupViewModel? _ruleViolationPresenter;

    public SafetyModuleAdapter(GeneralPluginModule module, IBackendServiceContainer backendServices)
    {
        _module = module;
        _popupService = backendServices.Resolver.Resolve<IPopupService>();
        _receiver = backendServices.Resolver.Resolve<IViolationReceiver>();
    }

    public override object Icon => _module.Icon;

    /// <summary>
    /// Built anew on each access from this adapter's own ModuleId, which is the key used to fetch
    /// and refresh violations.
    /// </summary>
    private Identifiable RuleModuleIdentifiable => new(ModuleId);

    public override string GetTitle(CultureInfo culture)
    {
        return _module.GetTitle(culture);
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        _module.OnChange(viewModel, changes);
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        _module.OnHide(viewModel);
    }

    public override IEnumerable<PluginSubModule> SubModules => _module.SubModules;

    public override bool IsVisible(IReadOnlyGraph graph)
    {
        return _module.IsVisible(graph);
    }

    public void ShowViolations()
    {
        if (_ruleViolationPresenter != null)
        {
            return;
        }

        // Only violations of rules implementing IDeletableRule pass the filter, and ShowEmptyPopup
        // is off for an empty result.
        _ruleViolationPresenter =
            new RulesPopupViewModel(_popupService)
            {
                OpenReason = RulesPopupOpenReason.DeleteNotAllowed,
                Filter = v => v.Rule is IDeletableRule,
                ShowEmptyPopup = false,
            };

        _ruleViolationPresenter.Closed += OnViolationsPopupClosed;
        _receiver.RuleConstraintViolationsRaised += OnViolationsChanged;

        // Loaded before Show so the popup opens with the current violations instead of waiting for
        // the next raised event.
        _ruleViolationPresenter.RefreshViolations(RuleModuleIdentifiable, GetViolations(RuleModuleIdentifiable));
        _ruleViolationPresenter.Show();
    }

    private void OnViolationsPopupClosed(BasePopupViewModel sender, PopupCloseStates state, object? args)
    {
        if (_ruleViolationPresenter == null)
        {
            return;
        }

        _ruleViolationPresenter.Closed -= OnViolationsPopupClosed;
        _receiver.RuleConstraintViolationsRaised -= OnViolationsChanged;
        _ruleViolationPresenter = null;
    }

    private void OnViolationsChanged(IEnumerable<RuleConstraintViolation> violations)
    {
        // The raised violations are ignored; the list is fetched again from the receiver for this
        // module, and nothing happens once the popup is closed.
        _ruleViolationPresenter?.RefreshViolations(RuleModuleIdentifiable, GetViolations(RuleModuleIdentifiable));
    }

    private IEnumerable<RuleConstraintViolation> GetViolations(Identifiable identifiable)
    {
        return _receiver.GetRuleConstraintViolations(identifiable);
    }
}
