/*
 * Builds the breadcrumb trail for the current selection state and turns clicks on earlier
 * breadcrumbs back into selection messages. The current state is mapped by its exact type to a
 * model object, and the solution graph's GetSolutionTree for that object supplies the items, with
 * the last item treated as the current one. Refresh rebuilds the trail and subscribes to state
 * changes so later changes rebuild it too, and Reset removes that subscription.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs
{
    public class ProjectNavigationViewModel : BreadCrumbBaseViewModel
    {
        /// <summary>
        /// Maps a selection-state type to the function that finds the model object whose trail is
        /// shown. It is filled once, in the constructor.
        /// </summary>
        private Dictionary<Type, Func<SelectionState, Identifiable>> _getIdentifiableStrategies;

        private ObservableCollection<ItemViewModel> _breadCrumbItems;
        private readonly IStateMachineClientBusiness _businessStateClient;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;

        private ItemViewModel? _selectedBreadCrumbItem;
        private readonly ISolutionGraph _solutionGraph;

        public ProjectNavigationViewModel()
        {
            _solutionGraph = ServiceLocation.ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _businessStateClient = ServiceLocation.ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            _productService = ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>();
            _localeAppComponent = ServiceLocation.ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

            PopulateGetIdentifiableStrategies();

            // Builds the trail once at construction, before any state-change subscription exists.
            Update();
        }

        private void PopulateGetIdentifiableStrategies()
        {
            _getIdentifiableStrategies = new()
            {
                {
                    typeof(SlotsSelectedState), state =>
                    {
                        // For a slot selection, the trail starts at the slot's parent device, or
                        // at its parent rack when the device lookup returns null. The cast to
                        // Identifiable gives both operands of ?? a common type.
                        return (Identifiable)_solutionGraph.GetParent<Device>(((SlotsSelectedState)state).Slot) ?? _solutionGraph.GetParent<Rack>(((SlotsSelectedState)state).Slot);
                    }
                },
                {
                    typeof(ModuleSelectedState), state =>
                    {
                        return _solutionGraph.GetParent<Device>(((ModuleSelectedState)state).Module);
                    }
                },
                {
                    typeof(RackSelectedState), state =>
                    {
                        return _solutionGraph.GetParent<Device>(((RackSelectedState)state).Rack);
                    }
                },
                {
                    typeof(DevicesSelectedState), state =>
                    {
                        return ((DevicesSelectedState)state).Device;
                    }
                },
                {
                    typeof(ProjectsSelectedState), state =>
                    {
                        return ((ProjectsSelectedState)state).Project;
                    }
                }
            };
        }

        /// <summary>
        /// The collection is created on first access, so ClearBreadCrumb and AddRange can run
        /// before anything has been assigned.
        /// </summary>
        public ObservableCollection<ItemViewModel> BreadCrumbItems => _breadCrumbItems ??= [];

        public ItemViewModel? SelectedBreadCrumbItem
        {
            get => _selectedBreadCrumbItem;
            set
            {
                // An assignment from the view also sends a selection message. Update sets the
                // backing field directly, so rebuilding the trail sends none.
                _selectedBreadCrumbItem = value;

                SelectBusinessItem(_selectedBreadCrumbItem);

                this.RaisePropertyChanged(nameof(SelectedBreadCrumbItem));
            }
        }

        private void ClearBreadCrumb()
        {
            // Each item is disposed before the list is cleared, because every update rebuilds the
            // trail from new items.
            BreadCrumbItems.ForEach(item =>
            {
                item.Dispose();
            });
            BreadCrumbItems.Clear();
        }
        private IEnumerable<ItemViewModel> GetBreadCrumbItem()
        {
            // An empty graph, or a current state that is not a SelectionState, yields an empty
            // trail.
            if (_solutionGraph.IsEmpty())
            {
                return new List<ItemViewModel>();
            }
            if (_businessStateClient.GetCurrentState() is not SelectionState state)
            {
                return new List<ItemViewModel>();
            }

            var stateIdentifiable = GetIdentifiableFromState(state);

            // This sequence is lazy. Each object from GetSolutionTree becomes one item, in the
            // order it is returned, and the AddRange in Update enumerates it once.
            return _solutionGraph.GetSolutionTree(stateIdentifiable).Select(item => new ItemViewModel(item, _productService, _localeAppComponent));
        }

        private Identifiable GetIdentifiableFromState(SelectionState state)
        {
            var type = state.GetType();

            // States without an entry fall back to the whole solution. The lookup uses the exact
            // runtime type, so a subclass of a listed state also falls back.
            Func<SelectionState, Identifiable> func = s => _solutionGraph.GetSolution();

            if (_getIdentifiableStrategies.ContainsKey(type))
            {
                func = _getIdentifiableStrategies[type];
            }

            return func(state);
        }

        private void OnBusinessStateChanged(Cyravex.State.IState state) => Update();

        internal protected override void OnCultureChanged()
        {
            BreadCrumbItems.ForEach(item =>
            {
                item.Refresh();
            });
        }

        public override void Refresh()
        {
            base.Refresh();
            Update();
            // The predicate accepts every state, so any state change rebuilds the trail.
            _businessStateClient.Subscribe<Cyravex.State.IState>(OnBusinessStateChanged, state => true);
        }

        public override void Reset()
        {
            _businessStateClient.Unsubscribe<Cyravex.State.IState>(OnBusinessStateChanged);
            base.Reset();
        }

        private void SelectBusinessItem(ItemViewModel? breadCrumbItem)
        {
            if (breadCrumbItem?.Identifiable == null)
            {
                return;
            }
            // Choosing the last item, which is the current selection, sends nothing.
            if (BreadCrumbItems.IsLast(breadCrumbItem))
            {
                return;
            }
            // Only devices, solutions and projects send a message, and any other object, such as a
            // rack, does nothing. Solutions and projects both send ProjectsSelectedMessage.
            switch (breadCrumbItem.Identifiable)
            {
                case Device device:
                    UpdateBusinessStateClient(new DevicesSelectedMessage(this, device));
                    break;

                case Solution solution:
                    UpdateBusinessStateClient(new ProjectsSelectedMessage(this, solution));
                    break;

                case Project project:
                    UpdateBusinessStateClient(new ProjectsSelectedMessage(this, project));
                    break;
            }
        }

        private void Update()
        {
            ClearBreadCrumb();

            BreadCrumbItems.AddRange(GetBreadCrumbItem());

            // The last item belongs to the current state, so it becomes the selection without
            // going through the setter.
            _selectedBreadCrumbItem = BreadCrumbItems.LastOrDefault();
            this.RaisePropertyChanged(nameof(SelectedBreadCrumbItem));
        }

        private void UpdateBusinessStateClient(IdentifiableSelectedMessage stateTrigger)
        {
            ArgumentNullException.ThrowIfNull(stateTrigger);
            _businessStateClient.Process(stateTrigger);
        }
    }
}
