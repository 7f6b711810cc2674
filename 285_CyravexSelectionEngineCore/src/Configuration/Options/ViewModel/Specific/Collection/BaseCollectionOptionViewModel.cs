// BaseCollectionOptionViewModel<TOption>, ListOptionViewModel: the view model of a collection option, with one child
// view model per part; the children follow a collection that notifies its changes (missing from the first commit).
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection
{
    /// <summary>
    /// Holds one child view model per part of the option, in the order of the option's parts, and
    /// hands writing back and comparing to those children.
    /// </summary>
    public abstract class BaseCollectionOptionViewModel<TOption> : BaseOptionViewModel<TOption> where TOption : class, ICollectionOption
    {
        private readonly IOptionViewModelFactory _viewModelFactory;

        protected BaseCollectionOptionViewModel(TOption option, IOptionViewModelFactory viewModelFactory) : base(option)
        {
            _viewModelFactory = viewModelFactory;
            // Only an option that reports collection changes keeps the children current; for other
            // options, the children are fixed at construction.
            if (option is INotifyCollectionChanged notifying) notifying.CollectionChanged += OnCollectionChanged;
            RefreshChildren();
        }

        //Needed for decoration
        protected BaseCollectionOptionViewModel() : base(Guid.Empty)
        {
        }

        public ObservableCollection<IOptionViewModel> Children { get; } = new();

        /// <summary>Keeps the view models of the parts still there and produces those of new parts.</summary>
        private void RefreshChildren()
        {
            TOption option = Option();
            // A view model made for decoration has no option and no factory, so it keeps no
            // children.
            if (option == null || _viewModelFactory == null) return;

            // Children are keyed by OptionGuid, so two children with the same id make ToDictionary
            // throw.
            var previous = Children.ToDictionary(child => child.OptionGuid);
            Children.Clear();
            foreach (var part in option.Parts)
            {
                // Reuses the child of a part that is still there and produces one for a new part.
                // With children A and B and parts B and C, B is kept, C is produced and A is left
                // over.
                var child = previous.Remove(part.Guid, out var existing) ? existing : _viewModelFactory.Produce(part);
                // A part the factory gives no view model for is left out.
                if (child != null) Children.Add(child);
            }

            // Children whose parts are gone are disposed here.
            foreach (var removed in previous.Values) removed.Dispose();
        }

        /// <summary>
        /// Every kind of change rebuilds the list in full.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => RefreshChildren();

        public override void WriteValueIntoConfiguration()
        {
            // Only children derived from BaseOptionViewModel take part in writing back and
            // comparing.
            foreach (var child in Children.OfType<BaseOptionViewModel>()) child.WriteValueIntoConfiguration();
        }

        public override bool IsValueDifferentFromConfiguration()
        {
            return Children.OfType<BaseOptionViewModel>().Any(child => child.IsValueDifferentFromConfiguration());
        }

        public override void Dispose()
        {
            base.Dispose();
            // Detaches from the option so that its collection changes no longer rebuild a disposed
            // view model.
            if (Option() is INotifyCollectionChanged notifying) notifying.CollectionChanged -= OnCollectionChanged;
            foreach (var child in Children) child.Dispose();
            Children.Clear();
        }
    }

    public class ListOptionViewModel : BaseCollectionOptionViewModel<ICollectionOption>
    {
        public ListOptionViewModel(ICollectionOption option, IOptionViewModelFactory viewModelFactory) : base(option, viewModelFactory)
        {
        }

        //Needed for decoration
        public ListOptionViewModel()
        {
        }
    }
}
