// BaseOptionViewModel, BaseOptionViewModel<TOption>: the view model of one option; it holds its edits until the master
// has them written into the option (missing from the first commit; written from the views' view models in 018).
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public abstract class BaseOptionViewModel : IOptionViewModel, INotifyPropertyChanged
    {
        protected BaseOptionViewModel(Guid optionGuid)
        {
            OptionGuid = optionGuid;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid OptionGuid { get; }

        public bool CanBePersisted { get; set; }

        protected bool IsDisposed { get; private set; }

        /// <summary>Writes the view model's value into its option.</summary>
        public abstract void WriteValueIntoConfiguration();

        /// <summary>Whether the view model holds a value that its option does not have yet.</summary>
        public abstract bool IsValueDifferentFromConfiguration();

        public virtual void Dispose()
        {
            IsDisposed = true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public abstract class BaseOptionViewModel<TOption> : BaseOptionViewModel where TOption : class, IConfigurationPart
    {
        private readonly TOption _option;

        /// <summary>A view model that finds its option by id while the option lives.</summary>
        protected BaseOptionViewModel(Guid optionGuid) : base(optionGuid)
        {
        }

        protected BaseOptionViewModel(TOption option) : base(option?.Guid ?? Guid.Empty)
        {
            _option = option;
        }

        /// <summary>The option; null for a view model made for decoration or once the option is disposed.</summary>
        protected TOption Option()
        {
            return _option ?? ConfigurationPart.FromGuid(OptionGuid) as TOption;
        }
    }
}
