/*
 * Device node holding one calculation leaf per pending task. Whenever a leaf's count changes, it
 * recounts its errors from the violation receiver's rule violations for the device and raises
 * CalculationErrors.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.ViewModels;

using Business.SelectionTool.Model;
using Cyravex.Base.AppComponents.Rules;
using ServiceLocation;

internal class PendingItemDeviceViewModel : PendingItemBaseViewModel
{
    /// <summary>
    /// Only violations whose RuleType is exactly one of these strings count as errors.
    /// </summary>
    private static readonly string[] ErrorRuleTypes = ["CalculationError", "UnobtrusiveError", "Error"];

    private int _errorCount;

    public PendingItemDeviceViewModel(Device device) : base(device)
    {}

    public override int CalculationErrors => _errorCount;

    public void AddCalculation(Task operationEntryTask)
    {
        PendingItemCalculationViewModel viewModel = new(operationEntryTask);
        Children.Add(viewModel);
    }

    protected override void OnChildCalculationChanged()
    {
        if (Identifiable is null) return;

        IViolationReceiver? receiver   = ServiceLocator.Current.GetInstance<IViolationReceiver>();
        var                 violations = receiver.GetRuleConstraintViolations(Identifiable);
        // Example: violations of types Error, CalculationError and one unlisted type give an error
        // count of 2.
        _errorCount = violations.Count(v => ErrorRuleTypes.Contains(v.RuleType));

        OnPropertyChanged(nameof(CalculationErrors));
    }
}
