// A group of the configuration wizard's tree (missing from the tree; written from MasterViewModel's navigation and
// DummyGroupViewModel): the group's child groups and options from the configuration-wizard service, its state, and
// the groups before and after it that the wizard can step to.
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;
using Cyravex.Windows.Prism;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    public class GroupViewModel : ViewModelBase
    {
        private ConfigurationWizardModel _configurationWizardModel;
        private bool _isSelected;

        /// <summary>A group without a business object (a label only, see <see cref="DummyGroupViewModel" />).</summary>
        public GroupViewModel()
        {
        }

        public GroupViewModel(ConfigurationWizardModel configurationWizardModel, IBusinessObject group, GroupViewModel parentGroupViewModel)
        {
            _configurationWizardModel = configurationWizardModel;
            Group = group;
            ParentGroupViewModel = parentGroupViewModel;
            GoNextGroupAreaCommand = new DelegateCommand(() => MoveSelection(NextSelectableGroup), () => NextSelectableGroup != null);
            FindChildren();
        }

        public IBusinessObject Group { get; }

        public GroupViewModel ParentGroupViewModel { get; }

        public ObservableCollection<GroupViewModel> Groups { get; } = new ObservableCollection<GroupViewModel>();

        public ObservableCollection<OptionViewModel> Options { get; } = new ObservableCollection<OptionViewModel>();

        public string GroupText => Group == null ? null : _configurationWizardModel.ConfigurationWizardService.GetLocaleText(Group, TextTypes.Name);

        /// <summary>The group's state in the product definition ("incomplete" while a required option has no value).</summary>
        public string GetState() => Group == null ? null : ConfigurationWizardHelper.GetStatus(Group);

        public bool IsGroupVisible => Group == null || ConfigurationWizardHelper.GetVisibleStatus(Group);

        public bool IsGroupActiv => Group == null || ConfigurationWizardHelper.GetActivStatus(Group);

        /// <summary>True below a group that the product definition marks as an assistant group.</summary>
        public bool IsParentAssistentGroup
        {
            get
            {
                if (ParentGroupViewModel?.Group == null)
                {
                    return false;
                }

                var assistantGroups = _configurationWizardModel.ConfigurationWizardService.GetAssistantGroups(_configurationWizardModel.ProductDefinitionGraph);
                return assistantGroups.Any(group => group.Name == ParentGroupViewModel.Group.Name) || ParentGroupViewModel.IsParentAssistentGroup;
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>The group that "next" leads to now.</summary>
        public GroupViewModel NextSelectableGroup { get; private set; }

        /// <summary>The group that "next" led to before the last refresh (the options may have changed it since).</summary>
        public GroupViewModel OriginalNextSelectableGroup { get; private set; }

        public GroupViewModel BackSelectableGroup { get; private set; }

        public DelegateCommand GoNextGroupAreaCommand { get; private set; }

        private void MoveSelection(GroupViewModel target)
        {
            IsSelected = false;
            target.IsSelected = true;
        }

        /// <summary>Takes the groups the wizard steps to from here, as the wizard computed them on selection.</summary>
        public void RefreshSelf(GroupViewModel nextSelectableGroup, GroupViewModel backSelectableGroup)
        {
            OriginalNextSelectableGroup = NextSelectableGroup ?? nextSelectableGroup;
            NextSelectableGroup = nextSelectableGroup;
            BackSelectableGroup = backSelectableGroup;
            GoNextGroupAreaCommand?.RaiseCanExecuteChanged();
            RefreshOnlyGroup();
        }

        /// <summary>Rebuilds the child groups and the options from the product definition graph.</summary>
        public void FindChildren()
        {
            if (Group == null)
            {
                return;
            }

            var service = _configurationWizardModel.ConfigurationWizardService;
            var graph = _configurationWizardModel.ProductDefinitionGraph;
            DisposeChildren();
            foreach (var group in service.GetGroups(graph, Group))
            {
                Groups.Add(new GroupViewModel(_configurationWizardModel, group, this));
            }

            foreach (var option in service.GetOptions(graph, Group))
            {
                Options.Add(new OptionViewModel(_configurationWizardModel, option));
            }
        }

        /// <summary>Refreshes the state of this group, its options and its child groups, without rebuilding them.</summary>
        public void RefreshOnlyGroup()
        {
            RaisePropertyChanged(nameof(GroupText));
            RaisePropertyChanged(nameof(IsGroupVisible));
            RaisePropertyChanged(nameof(IsGroupActiv));
            foreach (var option in Options)
            {
                option.Refresh();
            }

            foreach (var group in Groups)
            {
                group.RefreshOnlyGroup();
            }
        }

        private void DisposeChildren()
        {
            foreach (var group in Groups)
            {
                group.Dispose();
            }

            foreach (var option in Options)
            {
                option.Dispose();
            }

            Groups.Clear();
            Options.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            DisposeChildren();
            GoNextGroupAreaCommand = null;
            NextSelectableGroup = null;
            OriginalNextSelectableGroup = null;
            BackSelectableGroup = null;
            _configurationWizardModel = null;
        }
    }
}
