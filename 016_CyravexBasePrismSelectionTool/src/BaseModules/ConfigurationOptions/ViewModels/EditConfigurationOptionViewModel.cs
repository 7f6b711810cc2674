/*
 * Edits the configuration options held in the solution graph: it mirrors them as item view models
 * and lets the user create, rename, re-note and delete them. Each structural change goes to the
 * graph first and then rebuilds OptionItems from it. That replaces every item instance, so
 * selection is restored by index rather than by reference. Selecting an item copies its name and
 * note into two editable fields, and edits to those fields are written back to the selected
 * option.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels
{
    public class EditConfigurationOptionViewModel : ViewModelBase, IConfigurationOptionArea
    {
        readonly ConfigurationOptionsMetaInfo _metaInfo;
        ModuleConfigurationItemViewModelBase? _selectedOption;
        string? _selectedOptionNote;

        string? _selectedOptionText;

        public EditConfigurationOptionViewModel(ConfigurationOptionsMetaInfo metaInfo)
        {
            OptionItems = new ObservableCollection<ModuleConfigurationItemViewModelBase>();

            _metaInfo = metaInfo;

            PopulateOptionItems();
            // Commands are created last because selecting an item calls
            // DeleteOptionCommand.RaiseCanExecuteChanged, so nothing may select before this runs.
            RegisterCommands();
        }

        public DelegateCommand CreateOptionCommand { get; private set; } = null!;

        public DelegateCommand DeleteOptionCommand { get; private set; } = null!;

        public ObservableCollection<ModuleConfigurationItemViewModelBase> OptionItems { get; }

        public ModuleConfigurationItemViewModelBase? SelectedOption
        {
            get => _selectedOption;
            set
            {
                if (value == _selectedOption)
                {
                    return;
                }

                _selectedOption = value;
                // Copies the new item's name and note into the text fields. Their setters then
                // find the values equal to the option's own and write nothing back.
                SelectedOptionText = SelectedOption?.OptionName;
                SelectedOptionNote = SelectedOption?.OptionNote;
                RaisePropertyChanged();

                DeleteOptionCommand.RaiseCanExecuteChanged();
            }
        }

        public string? SelectedOptionNote
        {
            get => _selectedOptionNote;
            set
            {
                if (value == _selectedOptionNote)
                {
                    return;
                }

                var selectedOption = _selectedOption;
                // The note is written back only when it differs from the option's note. It is
                // stored trimmed, while this field keeps the untrimmed text.
                if (selectedOption != null && value != selectedOption.Option.Note)
                {
                    selectedOption.Option.Note = value.Trim();
                }

                _selectedOptionNote = value;
                RaisePropertyChanged();
            }
        }

        public string? SelectedOptionText
        {
            get => _selectedOptionText;
            set
            {
                if (value == _selectedOptionText)
                {
                    return;
                }

                var selectedOption = _selectedOption;
                if (selectedOption != null && value != selectedOption.Option.Name)
                {
                    // A successful rename rebuilds OptionItems with new instances, so the position
                    // is captured first and the item at that position is selected again
                    // afterwards.
                    var index = OptionItems.IndexOf(SelectedOption);
                    SetNewOptionName(value);
                    Select(index);
                }

                _selectedOptionText = value;
                RaisePropertyChanged();
            }
        }

        public event Action ConfigurationPopupPerformed = null!;

        string GetValidNameForNewOption()
        {
            // Names are gathered from every option in the graph, not just the listed items, and
            // NameHelper builds the unique name from the base "Option".
            var allNames = ConfigurationOptionHelper.GetConfigurationOptions(_metaInfo.SolutionGraph).Select(option => option.Name);
            return NameHelper.CreateUniqueName("Option", string.Empty, allNames, true);
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, and only against the names currently listed.
        /// </summary>
        bool IsNameUnique(string name) => !OptionItems.Any(option => option.OptionName.Equals(name));
        static bool IsNameValid(string name) => !string.IsNullOrWhiteSpace(name);

        protected virtual void OnConfigurationPopupPerformed() => ConfigurationPopupPerformed?.Invoke();

        void OnCreateOptionCommandExecute()
        {
            var optionName = GetValidNameForNewOption();

            var option = SolutionFactory.CreateConfigurationOption(optionName, string.Empty);

            ConfigurationOptionHelper.AddConfigurationOption(_metaInfo.SolutionGraph, option);

            PopulateOptionItems();

            // Selecting the last item relies on GetConfigurationOptions returning the newly added
            // option last.
            Select(OptionItems.Count - 1);
        }

        /// <summary>
        /// Base options can never be deleted; the command is disabled when nothing is selected or a
        /// base option is selected.
        /// </summary>
        bool OnDeleteOptionCommandCanExecute() => SelectedOption != null && !SelectedOption.Option.IsBaseOption;

        void OnDeleteOptionCommandExecute()
        {
            if (SelectedOption.Option.IsBaseOption)
            {
                return;
            }

            var option = SelectedOption.Option;

            var command = new RemoveConfigurationOptionCommand { ConfigurationOption = option };
            command.Execute(null);

            // The index is read from the old collection, which still holds the selected item. For
            // example, deleting the third of three items leaves two; index 2 is not below 2, so
            // index 1 is selected.
            var oldIndex = OptionItems.IndexOf(SelectedOption);
            PopulateOptionItems();

            Select(oldIndex < OptionItems.Count ? oldIndex : oldIndex - 1);
        }

        void PopulateOptionItems()
        {
            OptionItems.Clear();
            ConfigurationOptionHelper.GetConfigurationOptions(_metaInfo.SolutionGraph).ForEach(opt => { OptionItems.Add(new ModuleConfigurationItemViewModelBase(opt)); });
        }

        void Select(int index) => SelectedOption = OptionItems[index];

        void RegisterCommands()
        {
            CreateOptionCommand = new DelegateCommand(OnCreateOptionCommandExecute);
            DeleteOptionCommand = new DelegateCommand(OnDeleteOptionCommandExecute, OnDeleteOptionCommandCanExecute);
        }

        void SetNewOptionName(string? value)
        {
            //Execute rename item
            var item = SelectedOption;
            // Renames only a non-base option, only to a non-blank name that no listed item already
            // has, and stores it trimmed. Otherwise the name stays as it was and the list is not
            // rebuilt.
            if (!(item?.IsBaseOption ?? false)
                && IsNameValid(value)
                && (value != null && IsNameUnique(value)))
            {
                item!.Option.Name = value.Trim();
                PopulateOptionItems();
            }
        }
    }
}
