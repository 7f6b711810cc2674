/*
 * Provides one item view model per configuration option. The base exposes the option and reads its
 * name, note and base flag straight from it. The derived class adds a checked state that notifies
 * only on a real change, plus a fixed selectable flag.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels
{
    public class ModuleConfigurationItemViewModel : ModuleConfigurationItemViewModelBase
    {
        bool _isChecked;

        public ModuleConfigurationItemViewModel(ConfigurationOption option, bool isConnected, bool isSelectable)
            : this(option)
        {
            // The shown callers subscribe to PropertyChanged only after construction, so setting
            // the initial state here triggers no assign or remove command.
            IsChecked = isConnected;
            IsSelectable = isSelectable;
        }

        ModuleConfigurationItemViewModel(ConfigurationOption option)
            : base(option)
        {
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (value == _isChecked)
                {
                    return;
                }

                _isChecked = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSelectable { get; }
    }

    public class ModuleConfigurationItemViewModelBase : global::Cyravex.Windows.Prism.ViewModelBase
    {
        public ModuleConfigurationItemViewModelBase(ConfigurationOption option)
        {
            Option = option;
        }

        public bool IsBaseOption => Option.IsBaseOption;

        public ConfigurationOption Option { get; }

        /// <summary>
        /// Name and note are computed from Option on each read and raise no change notifications of
        /// their own.
        /// </summary>
        public string OptionName => Option.Name;

        public string OptionNote => Option.Note;
    }
}
