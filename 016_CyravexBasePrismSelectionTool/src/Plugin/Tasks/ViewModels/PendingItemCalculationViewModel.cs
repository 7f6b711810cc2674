/*
 * Leaf for one calculation task. It counts as one pending calculation until the task finishes,
 * then raises CalculationsCount so ancestors recount. It never reports errors.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.ViewModels;

internal class PendingItemCalculationViewModel : PendingItemBaseViewModel
{
    private bool _isTaskCompleted;

    public PendingItemCalculationViewModel(Task task)
    {
        task.ContinueWith(_ =>
        {
            // With no continuation options, this runs whether the task succeeded, faulted or was
            // canceled.
            _isTaskCompleted = true;
            RaisePropertyChanged(nameof(CalculationsCount));
        });
    }

    public override int CalculationErrors => 0;
    public override int CalculationsCount => _isTaskCompleted ? 0 : 1;
}
