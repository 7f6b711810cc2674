/*
 * Shows the controller's hubs as a list of row view models and passes row edits, adds and deletes
 * back to the controller. Initialize starts the controller, subscribes to its change event and
 * builds the list. Each change notification rebuilds the whole list from the controller, sorted by
 * creation time and numbered from 1. Rows raise HubPropertyChanged on any edit, which the parent
 * turns into an UpdateHub call. Deletion reaches the controller through a callback handed to each
 * row, so rows hold no controller reference.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Controllers;
using Desktop.DQ.UI.Backend.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    public sealed class HubsViewModel : BindableBase, IViewModel
    {
        private readonly IHubsController _controller;
        private bool _hubIsAllowed;

        /// <summary>
        /// Get-only and rebuilt in place, so bindings keep pointing at the same collection instance
        /// across refreshes.
        /// </summary>
        public ObservableCollection<HubViewModel> Hubs { get; }

        public bool HubIsAllowed
        {
            get { return _hubIsAllowed; }
            set { SetProperty(ref _hubIsAllowed, value); }
        }

        public System.Windows.Input.ICommand AddDriveCliqHubCommand { get; }

        public HubsViewModel(IHubsController controller)
        {
            _controller = controller;
            Hubs = new ObservableCollection<HubViewModel>();

            // AddDriveCliqHub does not touch Hubs, so a new hub appears only when a later change
            // event triggers a rebuild.
            AddDriveCliqHubCommand = new DelegateCommand(AddDriveCliqHub);
        }

        public void Initialize()
        {
            _controller.Initialize();
            // Subscribing after controller initialization skips any change raised during it; the
            // explicit update below covers that state.
            _controller.DriveCliqHubsHaveChanged += OnDriveCliqHubsHaveChanged;

            UpdateDriveCliqHubs();
        }

        public void Deinitialize()
        {
            _controller.DriveCliqHubsHaveChanged -= OnDriveCliqHubsHaveChanged;
            _controller.Deinitialize();
        }

        private void OnDriveCliqHubsHaveChanged(object sender, EventArgs e)
        {
            UpdateDriveCliqHubs();
        }

        private void AddDriveCliqHub()
        {
            _controller.AddNewDriveCliqHub();
        }

        private void UpdateDriveCliqHubs()
        {
            // Old rows must be detached before Clear, because afterwards they can no longer be
            // reached through Hubs to remove the handler.
            UnregisterFromHubEvents();
            // Index is the display position only: hubs created at times 5, 2 and 9 get indexes 2,
            // 1 and 3.
            int indexNumber = 1;
            Hubs.Clear();
            foreach (var hub in _controller.Hubs.OrderBy(x => x.CreationTime))
            {
                // The constructor assigns Name, SelectedType and Comment through setters that
                // raise HubPropertyChanged, but no handler is attached yet, so building rows
                // causes no UpdateHub calls.
                var hubViewModel = new HubViewModel(indexNumber++, hub.Id, hub.Name, hub.Type,
                    _controller.GetHubDescription(hub.OrderNumber),
                    ArticleWithQuantity.AddHyphens(hub.OrderNumber),
                    hub.Comment, OnHubDeleteRequested);

                Hubs.Add(hubViewModel);
            }
            // Signals the Hubs property itself, in addition to the collection's own Clear and Add
            // notifications.
            OnPropertyChanged("Hubs");
            // Handlers are attached only after every row is built and added.
            RegisterForHubEvents();
        }

        private void RegisterForHubEvents()
        {
            if (Hubs == null)
            {
                return;
            }
            foreach (var hub in Hubs)
            {
                hub.HubPropertyChanged += OnHubPropertyHasChanged;
            }
        }

        private void UnregisterFromHubEvents()
        {
            if (Hubs == null)
            {
                return;
            }
            foreach (var hub in Hubs)
            {
                hub.HubPropertyChanged -= OnHubPropertyHasChanged;
            }
        }

        /// <summary>
        /// The list is not changed here; it reflects the deletion only after the controller reports
        /// a change.
        /// </summary>
        private void OnHubDeleteRequested(string id)
        {
            _controller.DeleteHub(id);
        }

        private void OnHubPropertyHasChanged(object sender, EventArgs e)
        {
            var hubViewModel = sender as HubViewModel;
            if (hubViewModel != null)
            {
                // Every single edit sends the row's full current name, type and comment together.
                _controller.UpdateHub(hubViewModel.Id, hubViewModel.Name, hubViewModel.SelectedType, hubViewModel.Comment);
            }
        }
    }

    /// <summary>
    /// These setters bypass SetProperty, so every assignment, even of an equal value, raises
    /// HubPropertyChanged and raises no PropertyChanged.
    /// </summary>
    public class HubViewModel : BindableBase
    {
        private string _name;
        private DriveCliqHubType _selectedType;
        private string _comment;

        public int Index { get; }
        public string Id { get; }
        public string Description { get; }
        public string OrderNumber { get; }

        public event EventHandler HubPropertyChanged;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                HubPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public BindingList<DriveCliqHubType> AvailableTypes { get; private set; }

        public DriveCliqHubType SelectedType
        {
            get
            {
                return _selectedType;
            }
            set
            {
                _selectedType = value;
                HubPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
                HubPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public System.Windows.Input.ICommand DeleteCommand { get; }

        public HubViewModel(int index, string id, string name, DriveCliqHubType type, string description, string orderNumber, string comment, Action<string> deleteCommandExecute)
        {
            Index = index;
            Id = id;
            Name = name;
            SelectedType = type;
            Description = description;
            OrderNumber = orderNumber;
            Comment = comment;

            // The command parameter supplied by the view goes straight to the callback as the hub
            // id; the row's own Id is not passed automatically.
            DeleteCommand = new DelegateCommand<string>(deleteCommandExecute);

            // Lists every DriveCliqHubType value in enum declaration order.
            AvailableTypes = new BindingList<DriveCliqHubType>(Enum.GetValues(typeof(DriveCliqHubType)).Cast<DriveCliqHubType>().ToList());
        }
    }
}
