using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using System.Collections.Generic;
using System.Linq;
using Cyravex.DesignPatterns;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation
{
    /// <summary>
    ///  The master properties view model in the detailsarea of the networking configurator.
    ///  The master properties will show the corresponding property accordingly to the given selected objects.
    /// </summary>
    public class MasterPropertiesViewModel : InformationBaseViewModel, IObserver
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterPropertiesViewModel"/> class.
        /// </summary>
        /// <param name="configuratorCore">The configurator Core.</param>
        public MasterPropertiesViewModel(ConfiguratorCore configuratorCore)
          : base(configuratorCore, "NetworkingViewer.Details.Properties")
        {
            // Attached here and detached in Reset, so each instance must be reset to stop
            // notifications.
            ConfiguratorCore.ChangeTracking.Manager.Attach(this);
        }

        #endregion

        /// <summary>
        /// Gets the current properties view.
        /// </summary>
        /// <value> Gets or sets the current properties view. </value>
        public InformationBaseViewModel CurrentPropertiesView
        {
            get
            {
                return _currentPropertiesView;
            }
            set
            {
                // Setting the same view again neither resets it nor raises a change.
                if (_currentPropertiesView == value)
                {
                    return;
                }

                // The setter already resets the old view, so ReplacePropertiesView resets it
                // twice.
                _currentPropertiesView?.Reset();

                _currentPropertiesView = value;
                RaisePropertyChanged("CurrentPropertiesView");
            }
        }

        private InformationBaseViewModel _currentPropertiesView;

        /// <summary>
        /// Called when [selected object changed].
        /// </summary>
        /// <param name="selectedObjects">The selected objects.</param>
        public void OnSelectedObjectChanged(IEnumerable<object> selectedObjects)
        {
            // Reads the core selection, not the argument; both hold the same list when called from
            // AdditionalInformationViewModel.
            var objects = ConfiguratorCore.SelectedObjects.ToList();
            // Despite its name this holds the new properties view or null.
            var needObserverUpdate = UpdateMasterProperties(objects);
            UpdatePropertiesView(objects, needObserverUpdate);
        }

        private void ReplacePropertiesView(InformationBaseViewModel newView)
        {
            CurrentPropertiesView?.Reset();
            CurrentPropertiesView = newView;
        }

        #region IView implementation

        /// <summary>
        /// resets this instance.
        /// </summary>
        public override void Reset()
        {
            ConfiguratorCore.ChangeTracking.Manager.Detach(this);

            // The base is reset first, then the current view, which is reset without raising a
            // change.
            base.Reset();
            _currentPropertiesView?.Reset();
            _currentPropertiesView = null;
        }

        #endregion IView implementation

        #region Private Helper

        /// <summary>
        /// Creates the properties view model for the selected object.
        /// </summary>
        /// <param name="objects">The selected objects.</param>
        /// <returns>The properties view model, or null if there is not exactly one selected object in the graph.</returns>
        private InformationBaseViewModel UpdateMasterProperties(IEnumerable<object> objects)
        {
            var selectedObjects = objects?.ToList() ?? new List<object>();
            // Empty or multiple selection gives no properties view, which clears the current one.
            if (selectedObjects.Count != 1)
            {
                return null;
            }

            var selectedObject = selectedObjects.First();
            if (!(selectedObject is IIdentifiable<string> identifiable) ||
                !ConfiguratorCore.SolutionGraph.ExistsIdentifiable(identifiable))
            {
                return null;
            }

            return ConfiguratorCore.CreatePropertiesViewModel(ConfiguratorCore, selectedObject);
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <param name="newViewModel">The new properties view model.</param>
        private void UpdatePropertiesView(IEnumerable<object> objects, InformationBaseViewModel newViewModel)
        {
            if (newViewModel == null)
            {
                ReplacePropertiesView(null);
                return;
            }

            // The same instance from the core is refreshed in place, not reset and replaced.
            if (CurrentPropertiesView == newViewModel)
            {
                CurrentPropertiesView.Refresh(objects.First());
                return;
            }

            ReplacePropertiesView(newViewModel);
        }

        public override bool IsIdentifiableStillInGraph()
        {
            // With no current view the area counts as gone, so the owner removes it on the next
            // change.
            return CurrentPropertiesView?.IsIdentifiableStillInGraph() ?? false;
        }

        #endregion Private Helper

        #region IObserver
        /// <summary>事件类型
        /// 处理事件.
        /// </summary>
        /// <param name="sender">事件参数: objects </param>
        /// <param name="arg">附加参数</param>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            if (!(sender is IEnumerable<IEnumerable<object>> identifiables))
            {
                return;
            }

            var identifiableList = new List<object>();
            foreach (var identifiableObjects in identifiables)
            {
                // Only the first object of each set is checked; an empty set throws.
                var identifiable = identifiableObjects.First();
                if (identifiable is Device ||
                    identifiable is Network ||
                    identifiable is NetworkInterface ||
                    identifiable is ITransmissionMedium ||
                    identifiable is Port ||
                    identifiable is Connection)
                {
                    identifiableList.Add(identifiable);
                }
            }

            if (!identifiableList.Any())
            {
                return;
            }

            if (CurrentPropertiesView == null)
            {
                return;
            }

            // Once the shown object has left the graph, the view is reset and dropped, and no
            // refresh follows.
            if (!CurrentPropertiesView.IsIdentifiableStillInGraph())
            {
                CurrentPropertiesView.Reset();
                CurrentPropertiesView = null;
                return;
            }

            // Only objects still in the graph refresh the view; each view decides if the object is
            // its own.
            foreach (var identifiableObject in identifiableList.Distinct().ToList())
            {
                if (identifiableObject is IIdentifiable<string> && ConfiguratorCore.SolutionGraph.ExistsIdentifiable(identifiableObject as IIdentifiable<string>))
                {
                    CurrentPropertiesView.RefreshIfSameObject(identifiableObject);
                }
            }
        }
        #endregion IObserver
    }
}
