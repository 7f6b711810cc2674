/*
 * Builds the details areas shown for the current selection and keeps them in step with the
 * solution graph. When the core's selection changes, the old areas are reset and dropped. A single
 * selected device gets one plugin wrapper per plugin module contributed for it, or the master
 * properties view if there are none, and any other single object gets the master properties view;
 * the first area then becomes current. As a change-tracking observer, the class removes areas
 * whose object has left the graph and passes the change set to the plugin wrappers. The
 * constructor subscribes to both sources and Dispose undoes both.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.DesignPatterns;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;
using Cyravex.Windows.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation
{
    /// <summary>
    ///  The elements details view model.
    /// </summary>
    public class AdditionalInformationViewModel : ViewModelBase, IObserver
    {
        #region Private fields

        /// <summary>
        /// Both handlers dereference it, which is why Dispose unsubscribes them before setting it
        /// to null.
        /// </summary>
        private ConfiguratorCore _configuratorCore;
        /// <summary>
        /// Backing field of CurrentDetailsArea; Dispose resets and clears it directly, so no
        /// property change is raised then.
        /// </summary>
        private InformationBaseViewModel _currentDetailsArea;
        private ObservableCollection<InformationBaseViewModel> _detailsAreas;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalInformationViewModel"/> class.
        /// </summary>
        /// <param name="configuratorCore">The configurator Core.</param>
        public AdditionalInformationViewModel(ConfiguratorCore configuratorCore)
        {
            _configuratorCore = configuratorCore;
            _configuratorCore.SelectedObjectsChanged += OnSelectedObjectsChanged;
            // Registers for the notifications handled by ObserverSubjectUpdated; Dispose must call
            // Detach to undo this.
            _configuratorCore.ChangeTracking.Manager.Attach(this);
        }

        #endregion

        #region AttachedView

        /// <summary>
        /// Gets the current details area.
        /// </summary>
        /// <value>Gets or sets the current details area.</value>
        public InformationBaseViewModel CurrentDetailsArea
        {
            get { return _currentDetailsArea; }
            set
            {
                _currentDetailsArea = value;
                RaisePropertyChanged("CurrentDetailsArea");
            }
        }

        public ObservableCollection<InformationBaseViewModel> DetailsAreas
        {
            get
            {
                // Created on first access, so DetailsAreas never returns null.
                return _detailsAreas ?? (_detailsAreas = new ObservableCollection<InformationBaseViewModel>());
            }
        }

        /// <summary>
        /// Clears the details areas.
        /// </summary>
        private void ClearDetailsAreas()
        {
            // Iterates a copy and resets each area before emptying the collection; for a
            // MasterPropertiesViewModel, Reset detaches it from change tracking and resets its
            // inner properties view.
            foreach (var detailsArea in DetailsAreas.ToList())
            {
                detailsArea.Reset();
            }
            DetailsAreas.Clear();
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            foreach (var detailsArea in DetailsAreas)
            {
                detailsArea.Reset();
            }

            DetailsAreas.Clear();

            CurrentDetailsArea?.Reset();
            _currentDetailsArea = null;

            _configuratorCore.SelectedObjectsChanged -= OnSelectedObjectsChanged;
            _configuratorCore.ChangeTracking.Manager.Detach(this);

            _configuratorCore = null;
        }

        /// <summary>
        /// Generates the details areas view models.
        /// </summary>
        /// <param name="selectedObjects">The selected objects.</param>
        /// <param name="device">If the selected object is of type device.</param>
        private void GenerateDetailsAreas(IEnumerable<object> selectedObjects, Device device)
        {
            // Each contribution yields its own area; with none, the master properties area is used
            // instead, so a selected device always gets at least one area.
            var moduleContributions = _configuratorCore.GetPluginModules(device).ToList();
            if (!moduleContributions.Any())
            {
                GenerateDetailsAreas(selectedObjects);
                return;
            }

            foreach (var pmc in moduleContributions)
            {
                var tViewModel = new InformationPluginWrapperViewModel(_configuratorCore, pmc, device);
                tViewModel.Refresh();
                DetailsAreas.Add(tViewModel);
            }
        }

        private void GenerateDetailsAreas(IEnumerable<object> selectedObjects)
        {
            var properties = new MasterPropertiesViewModel(_configuratorCore);
            // The master view reads ConfiguratorCore.SelectedObjects itself rather than this
            // argument, and builds a properties view only when exactly one object that exists in
            // the solution graph is selected.
            properties.OnSelectedObjectChanged(selectedObjects);

            DetailsAreas.Add(properties);
        }

        /// <summary>
        /// Called when [selected objects changed].
        /// </summary>
        /// <param name="selectedObjects">The selected objects.</param>
        private void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            // Old areas go first, so with more than one selected object, or none, the collection
            // stays empty and CurrentDetailsArea keeps its previous value.
            ClearDetailsAreas();
            var selectedObjectsList = selectedObjects.ToList();
            if (selectedObjectsList.Count > 1) return;
            foreach (var selectedObject in selectedObjectsList)
            {
                var device = selectedObject as Device;
                if (null == device)
                {
                    GenerateDetailsAreas(selectedObjectsList);
                    continue;
                }
                GenerateDetailsAreas(selectedObjectsList, device);
            }

            // Example: a device with two plugin contributions yields two wrapper areas, and the
            // first becomes current.
            TrySelectFirstDetailsArea();
        }

        /// <summary>
        /// Tries to select the first available details area.
        /// </summary>
        private void TrySelectFirstDetailsArea()
        {
            if (DetailsAreas.Any())
            {
                CurrentDetailsArea = DetailsAreas.First();
            }
        }

        #endregion

        #region IObserver implementation

        /// <summary>
        /// Gets called when the subject got updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="arg">The optional arguments.</param>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // One change set is computed from the sender and shared by every plugin wrapper below.
            var change = GraphChangeSetHelper.GetChangeSet(sender, null);
            // Iterates a copy because areas are removed from DetailsAreas inside the loop.
            foreach (var detailsArea in DetailsAreas.ToList())
            {
                // A MasterPropertiesViewModel answers false when it has no current properties
                // view, so such an area is removed here as well.
                if (!detailsArea.IsIdentifiableStillInGraph())
                {
                    DetailsAreas.Remove(detailsArea);
                    detailsArea.Reset();
                    continue;
                }

                // Only plugin wrappers receive the change set; a remaining master properties area
                // updates through its own observer registration.
                if (detailsArea is InformationPluginWrapperViewModel pluginWrapperViewModel)
                {
                    pluginWrapperViewModel.Refresh(change);
                }
            }
        }

        #endregion
    }
}
