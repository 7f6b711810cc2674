/*
 * Base node of the pending-operations tree. It sums CalculationsCount and CalculationErrors over
 * Children and passes each child's CalculationsCount change up to its own listeners, so a finished
 * leaf notifies every ancestor in turn. Subclasses use OnChildCalculationChanged to react before
 * the node raises its own notification.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.ViewModels;

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

internal abstract class PendingItemBaseViewModel : ViewModelBase
{
    protected PendingItemBaseViewModel()
    {
        Children                   =  [];
        // The handler subscribes to each child as it is added and unsubscribes it when removed, so
        // no child needs wiring by hand.
        Children.CollectionChanged += Children_CollectionChanged;
    }

    protected PendingItemBaseViewModel(Identifiable identifiable) : this()
    {
        Identifiable = identifiable;
    }

    /// <summary>
    /// Example: a group with two devices, one with 2 unfinished calculations and one with 0,
    /// reports 2.
    /// </summary>
    public virtual int           CalculationErrors => Children.Sum(c => c.CalculationErrors);
    public virtual int           CalculationsCount => Children.Sum(c => c.CalculationsCount);
    public ObservableCollection<PendingItemBaseViewModel> Children {get;}
    public string            Id => Identifiable.Id;
    public Identifiable Identifiable {get;}
    public string Name => Identifiable.Name;

    private void Children_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewItems is not null)
        {
            foreach (PendingItemBaseViewModel tvItem in e.NewItems.OfType<PendingItemBaseViewModel>())
                tvItem.PropertyChanged += PendingItemBaseViewModel_PropertyChanged;
        }

        if (e.OldItems is not null)
        {
            foreach (PendingItemBaseViewModel tvItem in e.OldItems.OfType<PendingItemBaseViewModel>())
                tvItem.PropertyChanged -= PendingItemBaseViewModel_PropertyChanged;
        }
    }

    protected virtual void OnChildCalculationChanged()
    { }

    private void PendingItemBaseViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A child's CalculationErrors change alone is not forwarded. The hook runs first so a
        // subclass can refresh state such as its error count before ancestors re-read the sums.
        if (e.PropertyName is "CalculationsCount")
        {
            OnChildCalculationChanged();
            OnPropertyChanged(nameof(CalculationsCount));
        }
    }
}
