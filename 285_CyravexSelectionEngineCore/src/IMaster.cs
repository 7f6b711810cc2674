using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Pages;

namespace Cyravex.SelectionEngine.Core
{
    /// <summary>
    /// A selection master: its pages, started with a view-model factory; the state of its options can be written to
    /// a string and applied again (the members its views and the accessory selection use).
    /// </summary>
    public interface IMaster
    {
        IPageCollection PageCollection { get; }

        void Start(IOptionViewModelFactory viewModelFactory);

        string SerializeViewModels(IEnumerable<IOptionViewModel> viewModels);

        IEnumerable<IOptionViewModel> DeserializeViewModels(string serialized);

        void ApplyChangedViewModels(IEnumerable<IOptionViewModel> forViewModels);
    }
}
