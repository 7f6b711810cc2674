/*
 * Holds the hub list of the selected adapter's hub and writes edits back through that hub adapter.
 * Initialize takes the hub of the manager's selected adapter, registers with the change observer
 * under that adapter's id and loads the list. A selection change runs Deinitialize and then
 * Initialize, so the registration moves to the new adapter. Observer notifications reload the list
 * and raise DriveCliqHubsHaveChanged. Add, update and delete first change the in-memory list and
 * then save the whole list through the adapter when it changed; each does nothing when no adapter
 * is set.
 */
namespace Desktop.DQ.UI.Backend.Controllers
{
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.UI.Backend.Controller;
    using Desktop.DQ.UI.Backend.Interfaces;
    using Shared.Common.DomainModel.Commons.DateTime;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.CE.DomainServices.Interfaces.Database;
    using Shared.DQ.DomainModel;
    using Shared.DQ.DomainServices.Interfaces;
    using Shared.DQ.Infrastructure.Adapter.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A controller to manage the hubs shown in the UI.
    /// </summary>
    public sealed class HubsController : IHubsController, IChangeNotifiable
    {
        /// <summary>
        /// Null when nothing is selected or the selection has no hub; every editing method checks
        /// it first.
        /// </summary>
        private IHubAdapter _adapter;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IDriveCliqSelectionManager _driveCliqSelectionManager;
        private readonly IDBAdapterForControlElectronics _controlElectronicsDbAdapter;
        private readonly IHubPropertyProvider _hubPropertyProvider;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Replaced rather than cleared on each load, so a list handed out earlier through Hubs
        /// keeps its old contents after a reload, while edits between loads change it in place.
        /// </summary>
        private List<DriveCliqHub> _hubs;

        /// <summary>
        /// Initializes a new instance of the <see cref="HubsController"/> class.
        /// </summary>
        /// <param name="driveCliqSelectionManager">The drive-CLiQ selection manager.</param>
        /// <param name="controlElectronicsDbAdapter">Pass a database adapter for the hubs (control elecronics).</param>
        /// <param name="hubPropertyProvider">The Hub Property provider.</param>
        /// <param name="dateTimeProvider">The date time provider.</param>
        /// <param name="changeObserver">The change observer.</param>
        public HubsController(IDriveCliqSelectionManager driveCliqSelectionManager, IDBAdapterForControlElectronics controlElectronicsDbAdapter, IHubPropertyProvider hubPropertyProvider, IDateTimeProvider dateTimeProvider, IChangeObserver changeObserver)
        {
            this._changeObserver = changeObserver;
            this._driveCliqSelectionManager = driveCliqSelectionManager;
            this._controlElectronicsDbAdapter = controlElectronicsDbAdapter;
            this._hubPropertyProvider = hubPropertyProvider;
            this._dateTimeProvider = dateTimeProvider;
            this._hubs = new List<DriveCliqHub>();
        }

        /// <inheritdoc />
        public IReadOnlyList<DriveCliqHub> Hubs { get => this._hubs; }

        /// <inheritdoc />
        public event EventHandler DriveCliqHubsHaveChanged;

        /// <inheritdoc />
        public void Initialize()
        {
            this._driveCliqSelectionManager.SelectedDQAdapterChanged += this.OnSelectedDQAdapterChanged;

            // The null-conditional gives null when nothing is selected, and the list is then
            // emptied in RegisterForDriveCliqEvents.
            this._adapter = this._driveCliqSelectionManager.SelectedDQAdapter?.Hub;

            this.RegisterForDriveCliqEvents();
        }

        /// <inheritdoc />
        public void Deinitialize()
        {
            this._driveCliqSelectionManager.SelectedDQAdapterChanged -= this.OnSelectedDQAdapterChanged;

            // Unregistering has to come before _adapter is cleared, because the registration is
            // keyed by the adapter's id.
            this.UnregisterFromDriveCliqEvents();
            this._adapter = null;
        }

        private void OnSelectedDQAdapterChanged(object? sender, EventArgs e)
        {
            // Order matters: Deinitialize unregisters with the old adapter's id, and Initialize
            // then reads the new selection, registers for it and reloads.
            this.Deinitialize();
            this.Initialize();
        }

        private void RegisterForDriveCliqEvents()
        {
            if (this._adapter == null)
            {
                // With no adapter there is nothing to register for, but loading still runs so that
                // the list becomes empty and listeners are told.
                this.OnDriveCliqHubsHaveChanged(this, EventArgs.Empty);
                return;
            }

            // Only hub changes (91002, raised by 157's DriveCliqChangeSetObserver on the adapter) reload the hub
            // list; other notification kinds are ignored.
            HashSet<int> watchedGuiNotifications = new HashSet<int>()
            {
                91002,
            };

            // The same adapter id is passed to UnRegister later, so it must be read before
            // _adapter changes.
            this._changeObserver.Register(this, this._adapter.Id, watchedGuiNotifications);

            // The first load happens after registering, so the list is filled even before any
            // notification arrives.
            this.OnDriveCliqHubsHaveChanged(this, EventArgs.Empty);
        }

        private void UnregisterFromDriveCliqEvents()
        {
            if (this._adapter == null)
            {
                return;
            }

            this._changeObserver.UnRegister(this, this._adapter.Id);
        }

        /// <summary>
        /// Explicit implementation of IChangeNotifiable; it forwards to object.GetType, which
        /// returns the runtime type of this instance.
        /// </summary>
        System.Type IChangeNotifiable.GetType()
        {
            return this.GetType();
        }

        /// <inheritdoc/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // The notification set is not inspected; any notification reloads the whole list from
            // the adapter.
            this.OnDriveCliqHubsHaveChanged(this, EventArgs.Empty);
        }

        private void OnDriveCliqHubsHaveChanged(object sender, EventArgs e)
        {
            this.LoadDriveCliqHubs();
        }

        private void LoadDriveCliqHubs()
        {
            if (this._adapter != null)
            {
                // ToList copies the adapter's hubs into a new list, which the editing methods then
                // change in place.
                this._hubs = this._adapter.GetHubs().ToList();
                this.DriveCliqHubsHaveChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // The list is cleared because no adapter is set.
                this._hubs = new List<DriveCliqHub>();
                this.DriveCliqHubsHaveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        public void AddNewDriveCliqHub()
        {
            if (this._adapter == null)
            {
                return;
            }

            // The provider receives the name of every current hub and derives the next consecutive
            // name from them.
            string defaultHubName = this._hubPropertyProvider.GetConsecutiveHubName(this.Hubs.Select(x => x.Name).ToList());

            // The order number of a new hub comes from the control electronics database entry for
            // the DMC20 type, looked up by the enum's name.
            var hubControlElectronicsData = this._controlElectronicsDbAdapter.GetDriveCliqHubData(DriveCliqHubType.DMC20.ToString());
            // A new hub starts with an empty id and an empty comment; CreationTime is the current
            // UTC time from the injected provider.
            DriveCliqHub driveCliqHub = new DriveCliqHub(string.Empty, defaultHubName, hubControlElectronicsData.OrderNumber, DriveCliqHubType.DMC20, string.Empty)
            {
                CreationTime = this._dateTimeProvider.UtcNow,
            };

            this._hubs.Add(driveCliqHub);

            // The whole list, including the new hub, is saved; DriveCliqHubsHaveChanged is not
            // raised from this method.
            this._adapter.SaveHubs(this._hubs);
        }

        /// <inheritdoc />
        public void UpdateHub(string id, string name, DriveCliqHubType type, string comment)
        {
            if (this._adapter == null)
            {
                return;
            }

            // Hubs are matched by exact id; an unknown id leaves the list untouched and nothing is
            // saved.
            DriveCliqHub hub = this._hubs.FirstOrDefault(x => x.Id.Equals(id));

            if (hub == null)
            {
                return;
            }

            // The order number is looked up again for the given type, so changing the type also
            // changes the order number.
            string orderNumber = this._controlElectronicsDbAdapter.GetDriveCliqHubData(type.ToString()).OrderNumber;

            // The hub is rebuilt rather than edited: id and CreationTime are carried over, and
            // everything else comes from the arguments.
            DriveCliqHub updatedHub = new DriveCliqHub(hub.Id, name, orderNumber, type, comment)
            {
                CreationTime = hub.CreationTime,
            };

            // Replacing at the same index keeps the hub's position in the saved list.
            var index = this._hubs.IndexOf(hub);
            this._hubs[index] = updatedHub;

            this._adapter.SaveHubs(this._hubs);
        }

        /// <inheritdoc />
        public void DeleteHub(string id)
        {
            if (this._adapter == null)
            {
                return;
            }

            // RemoveAll drops every hub with that id, duplicates included; the list is saved only
            // if at least one hub was removed.
            var isRemoved = this._hubs.RemoveAll(x => x.Id.Equals(id)) > 0;

            if (isRemoved)
            {
                this._adapter.SaveHubs(this._hubs);
            }
        }

        /// <inheritdoc />
        public string GetHubDescription(string orderNumber)
        {
            // A null or empty order number returns an empty description without a database lookup.
            if (string.IsNullOrEmpty(orderNumber))
            {
                return string.Empty;
            }

            return this._controlElectronicsDbAdapter.GetDriveCliqHubDataFromOrderNumber(orderNumber).Description;
        }
    }
}
