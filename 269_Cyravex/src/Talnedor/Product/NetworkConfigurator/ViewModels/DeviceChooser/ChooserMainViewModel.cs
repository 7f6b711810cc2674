/*
 * Builds the list of devices from the selected projects that are not yet placed, and keeps it
 * current. The constructor selects every project in the solution and creates one
 * ProjectItemViewModel per project. It then fills ChooserItems and registers with the change
 * tracking manager. Changes to SelectedProjects rebuild the whole list. Device notifications
 * instead patch single entries: NotificationFilter keeps entries whose first element is a Device,
 * and ObserverSubjectUpdated passes those devices on to InvestigateChangedDevice. Drag and drop
 * reads the items the user has selected through Data and HasData. Dispose undoes the subscriptions
 * and then resets and drops the core.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.DeviceChooser
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.ComponentModel;
    using Cyravex.DesignPatterns;
    using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
    using Cyravex.Transaction;
    using Cyravex.Windows.DragAndDrop;
    using Cyravex.Windows.Prism;

    /// <summary>
    /// The view model class for the viewable device chooser.
    /// </summary>
    public class ChooserMainViewModel : ViewModelBase, IDataSender, IObserver
    {
        /// <summary>
        /// Shared source of projects, devices and placement state; Dispose sets it to null, which
        /// the null checks in the helper methods guard against.
        /// </summary>
        private ConfiguratorCore _configuratorCore;                  

        // Property Fields
        private ObservableCollection<ProjectItemViewModel> _projectViewModels;
        /// <summary>
        /// One entry per unplaced device of a selected project, filled by CreateChooserItems and
        /// patched by InvestigateChangedDevice.
        /// </summary>
        private ObservableCollection<ChooserValueObject> _chooserItems;
        /// <summary>
        /// Holds only this instance, added in the constructor.
        /// </summary>
        private ObservableCollection<ChooserMainViewModel> _items;
        private string _chooserItemsText;    
            
        /// <summary>
        /// Initializes a new instance of the <see cref="ChooserMainViewModel"/> class.
        /// </summary>
        /// <param name="configuratorCore">The configurator core.</param>
        public ChooserMainViewModel(ConfiguratorCore configuratorCore)
        {
            this._configuratorCore = configuratorCore;
            // Subscribing before CreateProjectItemViewModel means its Clear and each Add on
            // SelectedProjects already trigger a full rebuild of ChooserItems, before the explicit
            // call below.
            this._configuratorCore.SelectedProjects.CollectionChanged += OnSelectedProjectsChanged;          
            this.CreateProjectItemViewModel();
            // Registers this instance as the single entry of Items.
            this.Items.Add(this);
            this.CreateChooserItems();
            // NotificationFilter is passed along so that only device-related notifications reach
            // ObserverSubjectUpdated.
            this._configuratorCore.ChangeTracking.Manager.Attach(this, this.NotificationFilter);
        }

        /// <summary>
        /// The value object for the grid hits.
        /// </summary>
        public ObservableCollection<ChooserValueObject> ChooserItems
        {
            get
            {
                // Created lazily on first access, so the getter never returns null.
                return this._chooserItems ??
                    (this._chooserItems = new ObservableCollection<ChooserValueObject>());
            }
        }

        /// <summary>
        /// The selected Text Value for the Top Down Chooser.
        /// </summary>
        public string ChooserItemsText
        {
            get
            {
                return this._chooserItemsText;
            }
            set
            {
                this._chooserItemsText = value;
                this.RaisePropertyChanged("ChooserItemsText");
            }
        }        

        /// <summary>
        /// Create the value objects for the <see cref="ChooserItems"/>.
        /// </summary>
        private void CreateChooserItems()
        {
            // Existing items are reset and removed first, so every call rebuilds the list from
            // scratch rather than merging into it.
            this.ResetChooserItems();
            if (null == this._configuratorCore)
            {
                return;
            }

            // Projects are ordered by name, and devices are ordered by name within each project.
            // For projects "B" and "A", all of A's unplaced devices come first.
            foreach (var project in this._configuratorCore.SelectedProjects.OrderBy(p => p.Name))
            {
                var devices = ProjectHelper.GetDirectDevices(this._configuratorCore.SolutionGraph, project);

                // ------------------------------------------------------------------------
                // Not Placed devices
                // ------------------------------------------------------------------------
                foreach (var device in this.GetNotPlacedDevices(devices).OrderBy(d => d.Name))
                {
                    this.ChooserItems.Add(new ChooserValueObject(device, project, this._configuratorCore));
                }
            }

            this.CreateSelectionText();
        }

        /// <summary>
        /// Lazy iterator: IsPlaced is read for each device only while the caller enumerates the
        /// result.
        /// </summary>
        private IEnumerable<Device> GetNotPlacedDevices(IEnumerable<Device> devices)
        {
            foreach (var device in devices)
            {
                if (!this._configuratorCore.GetNetworkProperties(device).IsPlaced)
                {
                    yield return device;                 
                }
            }
        }

        /// <summary>
        /// Create the view model for the top down chooser.
        /// </summary>
        private void CreateProjectItemViewModel()
        {
            // With no solution or no projects, SelectedProjects is left untouched and Projects
            // stays empty.
            Solution solution = this._configuratorCore.SolutionGraph.GetSolution();
            if (null == solution)
            {
                return;
            }

            var allProjects = ProjectHelper.GetProjects(this._configuratorCore.SolutionGraph, solution).ToList();
            if (!allProjects.Any())
            {
                return;
            }

            // Every project is selected before the ProjectItemViewModels are built, because their
            // constructor reads SelectedProjects; this way every checkbox starts out checked.
            this._configuratorCore.SelectedProjects.Clear();
            allProjects.ForEach(proj => this._configuratorCore.SelectedProjects.Add(proj));          

            foreach (var project in allProjects)
            {
                this.Projects.Add(new ProjectItemViewModel(project, this._configuratorCore));
            }
        }           

        /// <summary>
        /// If the selection is changed from different sources this peroperty represents the selected top down chooser items.
        /// </summary>
        private void CreateSelectionText()
        {
            StringBuilder builder = new StringBuilder();
            // No core or no selected project yields an empty string.
            if (null == this._configuratorCore || !this._configuratorCore.SelectedProjects.Any())
            {
                this.ChooserItemsText = string.Empty;
                return;
            }

            var projs = this._configuratorCore.SelectedProjects;
            // Joins project names with ", " and adds no separator after the last one. For projects
            // A, B and C the result is "A, B, C".
            for (var i = 0; i < projs.Count(); i++)
            {
                if (i == projs.Count - 1)
                {
                    builder.Append(projs[i].Name);
                }
                else
                {
                    builder.Append(projs[i].Name + ", ");
                }
            }

            // The text is null only when the names add up to nothing, for example a single project
            // with an empty name.
            this.ChooserItemsText = builder.Length < 1 ? null : builder.ToString();
        }        
        
        /// <summary>
        /// <see cref="IDataSender.Data"/>
        /// </summary>
        public object Data
        {
            get
            {
                // Returns a new list of the items selected at the moment of the call.
                return this.ChooserItems.Where(item => item.IsSelected).ToList();
            }
        }

        /// <summary>
        /// <see cref="IDataSender.HasData"/>
        /// </summary>
        public bool HasData
        {
            get
            {
                return this.ChooserItems.Any(item => item.IsSelected);
            }
        }

        /// <summary>
        /// Adjusts single entries without a full rebuild. A device is skipped unless its parent
        /// project is currently selected. Entries are matched by device Id. A device that is now
        /// placed is removed; an unplaced device that is missing is appended at the end, outside
        /// the name order used by CreateChooserItems.
        /// </summary>
        private void InvestigateChangedDevice(IEnumerable<Device> devices)
        {
            if (null == this._configuratorCore)
            {
                return;
            }

            foreach (Device device in devices)
            {
                Project project = this._configuratorCore.SolutionGraph.GetParent<Project>(device);
                if (null == project || !this._configuratorCore.SelectedProjects.Contains(project))
                {
                    continue;
                }

                if (this._configuratorCore.GetNetworkProperties(device).IsPlaced)
                {
                    var item = this.ChooserItems.FirstOrDefault(item => item.Device.Id == device.Id);
                    if (null != item)
                    {
                        this.ChooserItems.Remove(item);
                    }
                }
                else
                {
                    var item = this.ChooserItems.FirstOrDefault(item => item.Device.Id == device.Id);
                    if (null == item)
                    {
                        this.ChooserItems.Add(new ChooserValueObject(device, project, this._configuratorCore));
                    }
                }                
            }
        }

        /// <summary>
        /// Gets the items ( single list, needed for the auto registration ).
        /// </summary>
        public ObservableCollection<ChooserMainViewModel> Items
        {
            get
            {
                return this._items ?? (this._items = new ObservableCollection<ChooserMainViewModel>());
            }
        }

        /// <summary>
        /// Filters the signal from the business layer.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <param name="args">The args (empty at this moment).</param>
        /// <returns>A new list with every device in the arg.</returns>
        public IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
        {
            // The subject is expected to be a sequence of sequences, and each inner sequence is
            // judged by its first element.
            var sequences = subject as IEnumerable<IEnumerable<object>>;
            if (null == sequences)
            {
                return null;
            }

            List<IEnumerable<object>> deviceEntries = new List<IEnumerable<object>>();
            foreach (var x in sequences)
            {
                // Each inner sequence is enumerated once into a list before its first element is
                // read.
                var entry = x.ToList();
                Device device = entry[0] as Device;
                if (null != device)
                {
                    deviceEntries.Add(entry);
                }
            }

            if (0 < deviceEntries.Count)
            {
                // Returns the device entries as a new list, or null when no entry starts with a
                // Device.
                return new List<IEnumerable<object>>(deviceEntries);
            }

            return null;
        }

        /// <summary>
        /// Gets called from the CL.
        /// </summary>
        /// <param name="sender">The sender (not needed at the moment).</param>
        /// <param name="arg">The arg (not needed at the moment).</param>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Same shape as in NotificationFilter. Each device is collected once, so a device that
            // appears in several entries is investigated only once.
            var sequences = sender as IEnumerable<IEnumerable<object>>;
            if (null == sequences)
            {
                return;
            }

            List<Device> devices = new List<Device>();
            foreach (var x in sequences)
            {
                var entry = x.ToList();
                if (entry[0] is Device device)
                {                    
                    Device castedDevice = entry[0] as Device;
                    if (!devices.Contains(castedDevice))
                    {
                        devices.Add(castedDevice);
                    }
                }
            }

            if (devices.Any())
            {
                this.InvestigateChangedDevice(devices);
            }
        }

        /// <summary>
        /// Handles the <see cref="NotifyCollectionChangedEventArgs"/> event of the OnSelectedProjectsChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnSelectedProjectsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to SelectedProjects, whether add, remove or clear, rebuilds the whole
            // list and the selection text.
            this.CreateChooserItems();
        }

        /// <summary>
        /// The value object for the projects grid hits.
        /// </summary>
        public ObservableCollection<ProjectItemViewModel> Projects
        {
            get
            {
                return this._projectViewModels ??
                    (this._projectViewModels = new ObservableCollection<ProjectItemViewModel>());
            }
        }

        /// <summary>
        /// <see cref="IDataSender.Dispose()"/>
        /// </summary>
        public override void Dispose()
        {
            // The handlers are removed first, so nothing reacts to the core after it is reset and
            // dropped below.
            this._configuratorCore.SelectedProjects.CollectionChanged -= this.OnSelectedProjectsChanged;
            this._configuratorCore.ChangeTracking.Manager.Detach(this);

            this.ResetChooserItems();
            // Each ProjectItemViewModel is reset before the collection is cleared.
            foreach (var project in this.Projects)
            {
                project.Reset();
            }

            this.ChooserItemsText = null;
            this.Projects.Clear();
            this.Items.Clear();

            // After this the field is null, so the instance cannot be used again.
            this._configuratorCore.Reset();
            this._configuratorCore = null;
        }

        /// <summary>
        /// Resets all items in th list.
        /// </summary>
        private void ResetChooserItems()
        {
            // Each item's Reset is called before the list is cleared.
            foreach (var chooserItem in this.ChooserItems)
            {
                chooserItem.Reset();
            }

            this.ChooserItems.Clear();
        }
    }
}
