/*
 * Tree item that wraps a project navigation command. The command runs through a UiCommandWrapper,
 * and the item's display name is looked up from the text provider using the command's name as a
 * text id. The item is shown only while the navigation object reports itself visible for the graph
 * and the command can execute. It cannot be selected and has no children or context menu. It can
 * still be dragged: its Data is the navigation object tagged "Navigation". It accepts drops above
 * or below itself when the modifier allows the move. Refresh hooks culture changes so the name is
 * read again, and Reset unhooks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ComponentModel;
using Cyravex.DragAndDrop;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Text;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class CommandViewModel : ItemViewModel
    {
        #region Constructors and Destructors

        public CommandViewModel(ISolutionGraph graph,
            IProjectNavigationCommand navigationObject,
            IProjectNavigationServices projectNavigationServices,
            IKeyboardService keyboardService,
            IPopupService popupService,
            ItemViewModelBase parent,
            INavigationViewModelFactory navigationViewModelFactory,
            IChangeTrackingService changeTrackingService)
            : base(graph, navigationObject, projectNavigationServices, popupService, parent, changeTrackingService)
        {
            this._navigationObject = navigationObject;
            // IsVisible reads CanExecute from this wrapper, and both Refresh and
            // RaiseCommandsCanExecuteChanged raise CanExecuteChanged on it.
            this.Command = new UiCommandWrapper(this._navigationObject.Command, keyboardService);
            // The navigation object's Name is kept as a text id, not shown as is. Name looks it up
            // on every read, so a culture change only needs a PropertyChanged for Name.
            this._commandType = this._navigationObject.Name;
            this.CommandParameter = this._navigationObject.CommandParameter;
            this._moduleIds = navigationObject.ModuleIds;
        }

        #endregion

        #region Properties

        public override bool CanBeSelected => false;

        public UiCommandWrapper Command { get; }

        public object CommandParameter { get; }

        public override object Data => new Tuple<IProjectNavigationObject, string>(this.NavigationObject, "Navigation");

        public override bool HasData => true;

        public override IconSource Icon => new DynamicIconSource(this._navigationObject.Icon);

        public override string Id => this.Name;

        public override bool IsConsideredContent => false;

        /// <summary>
        /// Evaluated on each read, so bindings only see a change when Refresh raises
        /// PropertyChanged for IsVisible.
        /// </summary>
        public override bool IsVisible => this._navigationObject.IsVisible(this.Graph) && this.Command.CanExecute(this.CommandParameter);

        public virtual Identifiable Module => null;

        public override string Name => ServiceLocation.ServiceLocator.Current.GetInstance<ITextProvider<string>>().GetText(this._commandType);

        #endregion

        public override bool CanReceiveData(ReceiverData data)
        {
            // Only drops on the top or bottom edge are accepted, which reorders around this item.
            // Any other insert position, including a drop onto the item itself, is refused before
            // the modifier is asked.
            if (data.InsertPosition != InsertPositions.Top && data.InsertPosition != InsertPositions.Bottom)
            {
                return false;
            }

            return this.NavigationObject.Modifier.CanMove(data.Datas, data.InsertPosition);
        }

        #region Methods

        protected override IEnumerable<ItemViewModelBase> GetChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject)
        {
            //No children, but this method is abstract
            return Enumerable.Empty<ItemViewModelBase>();
        }

        protected override IEnumerable<ContextMenuCommandViewModel> GetContextMenuCommands()
        {
            //No menu commands, but this method is abstract
            return Enumerable.Empty<ContextMenuCommandViewModel>();
        }

        private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            this.OnPropertyChanged("Name");
        }

        public override void RaiseCommandsCanExecuteChanged()
        {
            this.Command.RaiseCanExecuteChanged();
        }

        public override void Refresh()
        {
            // Unsubscribing first keeps repeated Refresh calls from attaching the handler more
            // than once. Removing a handler that is not attached does nothing.
            this.ProjectNavigationServices.LocaleAppComponent.CultureChanged -= this.OnCultureChanged;
            this.ProjectNavigationServices.LocaleAppComponent.CultureChanged += this.OnCultureChanged;
            this.Command.RaiseCanExecuteChanged();
            this.OnPropertyChanged(nameof(this.IsVisible));
        }

        protected override bool ShouldBeSelected(List<Identifiable> itemsList, List<string> moduleList)
        {
            if (base.ShouldBeSelected(itemsList, moduleList))
            {
                return true;
            }

            // Besides the base rule, the entry is selected when any of its module ids is in the
            // list. For example, ids {"A","B"} against the list {"B"} select it, but an empty id
            // array never does.
            return this._moduleIds.Any(moduleList.Contains);
        }

        public override void Reset()
        {
            base.Reset();
            // Undoes the subscription made in Refresh, so a reset item no longer raises Name
            // changes on culture switches.
            this.ProjectNavigationServices.LocaleAppComponent.CultureChanged -= this.OnCultureChanged;
        }

        #endregion

        private readonly string _commandType;

        private readonly IProjectNavigationCommand _navigationObject;

        private readonly string[] _moduleIds;
    }
}
