/*
 * Wraps one interface entry of a user-selection list as a view model. It passes the engine core
 * and list element model to its base class and exposes a nested list marked with the "AntennaList"
 * attribute key.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    public class InterfaceViewModel : IwlanListElementViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Adds no logic of its own, so all setup comes from the base class constructor with the
        /// given core and list element model.
        /// </summary>
        public InterfaceViewModel(
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
        }

        #endregion

        #region Options

        /// <summary>
        /// Gets or sets the viewmodels for the antennas of this interface
        /// </summary>
        [UserSelectionList("AntennaList")]
        public ObservableUserSelectionList AntennaViewModels { get; set; }

        #endregion
    }
}
