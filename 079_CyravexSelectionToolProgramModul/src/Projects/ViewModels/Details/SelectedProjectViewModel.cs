/*
 * Holds the item view models for the currently selected project and tracks which item has its
 * context menu open. Refresh fills ProjectItems through a ProjectsItemsFactory built from services
 * resolved in the constructor. A ContextBarMessage from the messenger switches SelectedContextMenu
 * to the sending item. Reset clears the items and drops the messenger subscription, which is only
 * made in the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Collections.Generic;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.Projects.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.ValueObjects;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
    internal class SelectedProjectViewModel : ViewModelBase
    {
        private readonly IPluginGraphAccessorFactory _graphAccessorFactory;
        private readonly IMessenger _messenger;
        private readonly INavigationObjectFactory _navigationFactory;
        private ObservableCollection<ProjectItemViewModelBase> _projectItems;
        private readonly IProjectTreeSortService _projectTreeSort;
        private readonly IExtensibleGroupRepository _repository;
        private ProjectItemViewModelBase _selectedContextMenu;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;

        public SelectedProjectViewModel(IPopupService popupService, ITextProvider<string> textProvider)
        {
            _stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            _messenger.Subscribe<ContextBarMessage>(OnContextBarMessageExecute);
            _projectTreeSort = ServiceLocator.Current.GetInstance<IProjectTreeSortService>();
            _navigationFactory = ServiceLocator.Current.GetInstance<INavigationObjectFactory>();
            _repository = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>();
            _graphAccessorFactory = ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>();
            _popupService = popupService;
            _textProvider = textProvider;
        }

        public ObservableCollection<ProjectItemViewModelBase> ProjectItems
        {
            // Created lazily, so after Reset sets the field to null, the next read returns a new
            // empty collection.
            get => _projectItems ?? (_projectItems = new ObservableCollection<ProjectItemViewModelBase>());
            set
            {
                _projectItems = value;
                RaisePropertyChanged("ProjectItems");
            }
        }

        public ProjectItemViewModelBase SelectedContextMenu
        {
            get => _selectedContextMenu;
            set
            {
                _selectedContextMenu = value;
                RaisePropertyChanged("SelectedContextMenu");
            }
        }

        /// <summary>
        /// Resets the previously selected item before dropping it; the property setter tells the
        /// view about the null.
        /// </summary>
        private void ClearSelectedContextMenu()
        {
            SelectedContextMenu?.Reset();
            SelectedContextMenu = null;
        }

        /// <summary>
        /// Returns an empty sequence when no project is selected. Otherwise the factory result is
        /// lazy and only runs when AddRange enumerates it.
        /// </summary>
        private IEnumerable<ProjectItemViewModelBase> GetChildren()
        {
            var project = _stateMachineClientBusiness.GetSelectedProject();
            if (null == project)
            {
                return Enumerable.Empty<ProjectItemViewModelBase>();
            }

            var factory = new ProjectsItemsFactory(_solutionGraph, _stateMachineClientBusiness, _navigationFactory, _projectTreeSort, _repository, _graphAccessorFactory, _popupService, _textProvider);
            return factory.CreateItems(project);
        }

        private void Init()
        {
            var result = GetChildren();
            // Appends without clearing, so items from an earlier Refresh remain unless Reset ran
            // in between.
            ProjectItems.AddRange(result);
            // Raised in addition to the collection's own change events, since the property still
            // refers to the same collection.
            RaisePropertyChanged(nameof(ProjectItems));
        }

        private void OnContextBarMessageExecute(ContextBarMessage sender)
        {
            // Cleared first, so a sender that is none of the three item types leaves nothing
            // selected. A repeat message from the selected item resets it and then selects it
            // again.
            ClearSelectedContextMenu();

            if (sender.Sender is GhostItemViewModel ghostItem)
            {
                SelectedContextMenu = ghostItem;
                return;
            }

            if (sender.Sender is GroupItemViewModel groupItem)
            {
                SelectedContextMenu = groupItem;
                return;
            }

            if (sender.Sender is DeviceItemViewModel deviceItem)
            {
                SelectedContextMenu = deviceItem;
            }
        }

        /// <summary>
        /// The base refresh runs before the items are rebuilt.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            Init();
        }

        /// <summary>
        /// After this, the instance no longer receives ContextBarMessage, because Refresh does not
        /// subscribe again.
        /// </summary>
        public override void Reset()
        {
            ProjectItems.Clear();
            ProjectItems = null;

            _messenger.Unsubscribe<ContextBarMessage>(OnContextBarMessageExecute);
            base.Reset();
        }
    }
}
