// TstSelectionMaster, BaseTstConfiguration, BasePageReferrer: the selection engine's master over a configuration (its
// options) and the pages a referrer builds from it; it produces the options' view models and writes the persisted
// options' choices to a string and back (missing from the first commit; written from the accessory selection).
using Cyravex.SelectionEngine.Core;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Pages;
using Newtonsoft.Json;

namespace Cyravex.Base.SelectionEngine;

public abstract class BaseTstConfiguration
{
    public ITstServiceWrapper TstServiceWrapper { get; private set; }

    public virtual void Init(ITstServiceWrapper tstServiceWrapper)
    {
        TstServiceWrapper = tstServiceWrapper;
    }
}

public abstract class BasePageReferrer<T> where T : BaseTstConfiguration
{
    public IEnumerable<Page> CreatePages(T configuration) => CreatePagesInternal(configuration);

    protected abstract IEnumerable<Page> CreatePagesInternal(T configuration);
}

public abstract class TstSelectionMaster<TConfiguration, TPageReferrer> : IMaster
    where TConfiguration : BaseTstConfiguration, new()
    where TPageReferrer : BasePageReferrer<TConfiguration>, new()
{
    private readonly Dictionary<IConfigurationPart, int> _persisted = new();
    private readonly List<IOptionViewModel> _firstLevelViewModels = new();

    protected TstSelectionMaster(ITstServiceWrapper tstServiceWrapper)
    {
        TstServiceWrapper = tstServiceWrapper;
    }

    public ITstServiceWrapper TstServiceWrapper { get; }

    public TConfiguration Configuration { get; private set; }

    public IPageCollection PageCollection { get; } = new PageCollection();

    /// <summary>The view models of the options that the pages show directly.</summary>
    public IReadOnlyList<IOptionViewModel> FirstLevelViewModels => _firstLevelViewModels;

    /// <summary>
    /// Creates and initializes the configuration, builds its pages and the view models of their options.
    /// </summary>
    public void Start(IOptionViewModelFactory viewModelFactory)
    {
        Configuration = new TConfiguration();
        InitializeConfiguration(Configuration);

        PageCollection.Pages.Clear();
        _firstLevelViewModels.Clear();
        foreach (var page in new TPageReferrer().CreatePages(Configuration))
        {
            PageCollection.Pages.Add(page);
            foreach (var option in page.Options)
            {
                var viewModel = viewModelFactory?.Produce(option);
                if (viewModel == null) continue;

                viewModel.CanBePersisted = _persisted.ContainsKey(option);
                _firstLevelViewModels.Add(viewModel);
            }
        }
    }

    protected virtual void InitializeConfiguration(TConfiguration configuration)
    {
        InitializeConfigurationInternal(configuration, TstServiceWrapper);
    }

    protected virtual void InitializeConfigurationInternal(TConfiguration configuration, ITstServiceWrapper serviceWrapper)
    {
        configuration.Init(serviceWrapper);
    }

    /// <summary>
    /// Marks an option whose choice is saved with the selection, under an id that stays the same between runs.
    /// </summary>
    protected void Persist(IConfigurationPart option, int id = 0)
    {
        if (option != null) _persisted[option] = id;
    }

    /// <summary>
    /// The choices of the persisted options behind the view models, as JSON (persist id to the option's state).
    /// </summary>
    public string SerializeViewModels(IEnumerable<IOptionViewModel> viewModels)
    {
        var state = new Dictionary<int, string>();
        foreach (var viewModel in viewModels)
        {
            if (FindOption(viewModel) is { } option && _persisted.TryGetValue(option, out var id) && option is IPersistableOption persistable)
            {
                state[id] = persistable.GetState();
            }
        }

        return JsonConvert.SerializeObject(state);
    }

    /// <summary>
    /// View models that carry a saved choice for the persisted options of the current configuration.
    /// </summary>
    public IEnumerable<IOptionViewModel> DeserializeViewModels(string serialized)
    {
        var state = string.IsNullOrEmpty(serialized) ? null : JsonConvert.DeserializeObject<Dictionary<int, string>>(serialized);
        if (state == null) yield break;

        foreach (var (option, id) in _persisted)
        {
            if (state.TryGetValue(id, out var value))
            {
                yield return new PersistedOptionViewModel(option, value);
            }
        }
    }

    /// <summary>
    /// Writes saved choices into their options; the view models of the shown options already write into theirs.
    /// </summary>
    public void ApplyChangedViewModels(IEnumerable<IOptionViewModel> forViewModels)
    {
        foreach (var viewModel in forViewModels.OfType<PersistedOptionViewModel>())
        {
            (viewModel.Option as IPersistableOption)?.SetState(viewModel.State);
        }
    }

    private EventHandler _anyOptionChanged;

    /// <summary>
    /// Raised when an option of the pages reports a change (its choice, text or visibility); the options are watched
    /// while a handler is attached.
    /// </summary>
    public event EventHandler AnyOptionChanged
    {
        add
        {
            if (_anyOptionChanged == null) WatchOptions(true);
            _anyOptionChanged += value;
        }
        remove
        {
            _anyOptionChanged -= value;
            if (_anyOptionChanged == null) WatchOptions(false);
        }
    }

    private void WatchOptions(bool watch)
    {
        foreach (var option in PageCollection.Pages.SelectMany(page => page.Options).OfType<System.ComponentModel.INotifyPropertyChanged>())
        {
            option.PropertyChanged -= OnOptionPropertyChanged;
            if (watch) option.PropertyChanged += OnOptionPropertyChanged;
        }
    }

    private void OnOptionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        _anyOptionChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Stops watching the options and releases the view models and options of the pages.
    /// </summary>
    public void Dispose()
    {
        WatchOptions(false);
        _anyOptionChanged = null;

        foreach (var viewModel in _firstLevelViewModels)
        {
            viewModel.Dispose();
        }
        _firstLevelViewModels.Clear();

        foreach (var option in PageCollection.Pages.SelectMany(page => page.Options))
        {
            option.Dispose();
        }
        PageCollection.Pages.Clear();
    }

    private IConfigurationPart FindOption(IOptionViewModel viewModel)
    {
        return viewModel is PersistedOptionViewModel persisted
            ? persisted.Option
            : _persisted.Keys.FirstOrDefault(option => option.Guid == viewModel.OptionGuid);
    }

    /// <summary>A saved choice of one option, read back from a serialized selection.</summary>
    private sealed class PersistedOptionViewModel : IOptionViewModel
    {
        public PersistedOptionViewModel(IConfigurationPart option, string state)
        {
            Option = option;
            State = state;
        }

        public IConfigurationPart Option { get; }

        public string State { get; }

        public Guid OptionGuid => Option.Guid;

        public bool CanBePersisted { get; set; } = true;

        /// <summary>A saved choice holds no subscription or resource: there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
