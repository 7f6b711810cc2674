/*
 * Project node that groups devices and nested projects, adding nothing to the base aggregation.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.ViewModels;

using Business.SelectionTool.Model;

internal class PendingItemGroupViewModel : PendingItemBaseViewModel
{
    public PendingItemGroupViewModel(Identifiable identifiable) : base(identifiable)
    {}
}
