// CompositeOptionViewModel<TOption>: the view model of an option made of parts; each part's view model is produced
// once, on first use, and written, compared and disposed with it (missing from the first commit).
namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection
{
    public abstract class CompositeOptionViewModel<TOption> : BaseOptionViewModel<TOption> where TOption : class, IConfigurationPart
    {
        private readonly IOptionViewModelFactory _viewModelFactory;
        private readonly Dictionary<Guid, IOptionViewModel> _parts = new();

        protected CompositeOptionViewModel(TOption option, IOptionViewModelFactory viewModelFactory) : base(option)
        {
            _viewModelFactory = viewModelFactory;
        }

        //Needed for decoration
        protected CompositeOptionViewModel() : base(Guid.Empty)
        {
        }

        /// <summary>The view model of the part that <paramref name="part" /> picks from the option.</summary>
        protected TViewModel ViewModelPart<TViewModel>(Func<TOption, IConfigurationPart> part) where TViewModel : class, IOptionViewModel
        {
            TOption option = Option();
            IConfigurationPart configurationPart = option == null ? null : part(option);
            if (configurationPart == null || _viewModelFactory == null) return null;

            if (!_parts.TryGetValue(configurationPart.Guid, out var viewModel))
            {
                viewModel = _viewModelFactory.Produce(configurationPart);
                _parts[configurationPart.Guid] = viewModel;
            }

            return viewModel as TViewModel;
        }

        public override void WriteValueIntoConfiguration()
        {
            foreach (var part in _parts.Values.OfType<BaseOptionViewModel>()) part.WriteValueIntoConfiguration();
        }

        public override bool IsValueDifferentFromConfiguration()
        {
            return _parts.Values.OfType<BaseOptionViewModel>().Any(part => part.IsValueDifferentFromConfiguration());
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (var part in _parts.Values) part?.Dispose();
            _parts.Clear();
        }
    }
}
