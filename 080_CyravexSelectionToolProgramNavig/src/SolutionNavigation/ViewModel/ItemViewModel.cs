/*
 * Base view model for navigation tree items, wrapping a navigation object and exposing its name,
 * icon and identity. Inline rename works through IsEditing and EditingName: entering edit mode
 * copies the name into a buffer, and leaving it writes the trimmed buffer back. Children are built
 * only on the first Refresh. Every Refresh re-raises change notifications for all public
 * properties, and Reset cascades to all children before the base reset.
 */
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using Cyravex.Graph;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Microsoft.Practices.Prism;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    public abstract class ItemViewModel : ItemViewModelBase
    {
        private string _editingName;
        private bool _isEditing;

        protected readonly ISolutionGraph Graph;
        protected readonly IProjectNavigationServices ProjectNavigationServices;

        protected ItemViewModel(ISolutionGraph graph, IProjectNavigationObject navigationObject,
            IProjectNavigationServices projectNavigationServices, IPopupService popupService, ItemViewModelBase parent,
            ComponentModel.IChangeTrackingService changeTrackingService)
            : base(popupService, parent, graph, changeTrackingService)
        {
            Graph = graph;
            NavigationObject = navigationObject;
            ProjectNavigationServices = projectNavigationServices;
        }

        protected abstract IEnumerable<ItemViewModelBase> GetChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject);

        public string EditingName
        {
            // Outside edit mode this always shows the live name. _editingName only holds the
            // buffer while editing.
            get { return IsEditing ? _editingName : NavigationObject.Name; }
            set
            {
                if (value == _editingName)
                    return;

                _editingName = value;
                RaisePropertyChanged(nameof(EditingName));
            }
        }

        public virtual IconSource Icon
        {
            get { return new DynamicIconSource(NavigationObject.Icon); }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (value == _isEditing)
                    return;

                // Leaving edit mode commits the buffer. EditingName is read here while _isEditing
                // is still true, so it returns the buffer. Example: buffer "  Pump " with Name
                // "Pump" trims to "Pump", which equals Name, so nothing is written. A blank buffer
                // is also ignored.
                if (value == false)
                {
                    var editedName = EditingName.Trim();
                    if (!string.IsNullOrEmpty(editedName) && Name != editedName)
                    {
                        NavigationObject.Identifiable.Name = editedName;
                        RaisePropertyChanged(nameof(EditingName));
                    }
                }
                else
                {
                    // Entering edit mode starts the editor from the current name, not from a stale
                    // earlier buffer.
                    EditingName = Name;
                }

                // The flag changes only after the commit, because EditingName's getter depends on
                // IsEditing.
                _isEditing = value;
                RaisePropertyChanged(nameof(IsEditing));
            }
        }

        public override string Name
        {
            get { return NavigationObject.Name; }
        }

        public IProjectNavigationObject NavigationObject { get; }

        public virtual string AutomationId
        {
            get { return NavigationObject.Name; }
        }

        public override Identifiable GetIdentifiable()
        {
            return NavigationObject.Identifiable;
        }

        protected override bool ShouldBeSelected(List<Identifiable> itemsList, List<string> moduleList)
        {
            // moduleList is not used here: an item is selected when its identifiable is in
            // itemsList.
            return itemsList.Contains(GetIdentifiable());
        }

        /// <summary>
        /// After the first Refresh, later calls only re-raise property notifications and never
        /// rebuild the children.
        /// </summary>
        private bool _needsInitialization = true;

        public override void Refresh()
        {
            base.Refresh();

            RefreshProperties();

            if (!_needsInitialization)
                return;
            _needsInitialization = false;

            RefreshChildren();
        }

        private void RefreshChildren()
        {
            // Old children are reset before clearing, so they release subscriptions such as
            // rule-state handlers.
            foreach (var child in Children)
            {
                child.Reset();
            }
            Children.Clear();

            // Null results from GetChildren are dropped before the children are added.
            Children.AddRange(GetChildren(Graph, NavigationObject).FilterNull());

            foreach (var child in Children)
            {
                child.Refresh();
            }
        }

        private void RefreshProperties()
        {
            // GetProperties on the runtime type includes public properties declared in derived
            // classes, such as an overridden Icon.
            var properties = GetType().GetProperties();

            foreach (var propertyInfo in properties)
            {
                RaisePropertyChanged(propertyInfo.Name);
            }
        }

        public override void Reset()
        {
            foreach (var child in Children)
            {
                child.Reset();
            }

            base.Reset();
        }
    }
}
