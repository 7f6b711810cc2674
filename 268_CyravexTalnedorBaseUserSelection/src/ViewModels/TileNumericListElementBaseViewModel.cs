/*
 * Abstract base for a tile list element that combines a factor number option, an mlfb text option
 * and accessories. Subclasses supply these along with the image and the remove-button state. The
 * base only stores the service wrapper it is given.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public abstract class TileNumericListElementBaseViewModel : ListElementViewModel
    {
        protected TileNumericListElementBaseViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel, ServiceWrapperBase serviceWrapper)
            : base(core, listElementModel)
        {
            ServiceWrapper = serviceWrapper;
        }

        public abstract ObservableUserSelectionList Accessories { get; set; }

        /// <summary>
        /// Settable, and left unassigned by this class.
        /// </summary>
        public DelegateCommand ChangeCommand { get; set; }

        public abstract NumberOptionViewModel FactorOption { get; set; }

        public abstract object ImagePresenter { get; }

        public abstract TextOptionViewModel MlfbsOption { get; set; }

        public abstract bool ShowRemoveButton { get; }

        public ServiceWrapperBase ServiceWrapper { get; }
    }
}
