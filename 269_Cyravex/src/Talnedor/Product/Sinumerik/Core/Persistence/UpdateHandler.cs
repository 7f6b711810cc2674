/*
 * Routes loads and saves of Sinumerik model objects to persistence objects chosen by the device
 * type, and refreshes the view model after some saves. Activate must run first. It creates the
 * device-specific persistence only for the device type it matches, plus a general one made for
 * every type. Each private accessor throws InvalidOperationException while its field is null, so
 * calling a method meant for another device type fails instead of acting. The Get methods load
 * models, and the TransactionCompleted overloads save them. The _updating flag is set while some
 * saves and Updated run the view model's Update, so calls that arrive during that refresh return
 * without acting.
 */
using Cyravex.Business.SelectionTool.Model;

using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

using System;

using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdateHandler : IUpdateHandler
    {
        /// <summary>
        /// All five fields stay null until Activate, and at most one of the four device-specific
        /// ones is ever set.
        /// </summary>
        private IPersistence808D _persistence808D;
        private IPersistence828D _persistence828D;
        private IPersistenceOne _persistenceOne;
        private IPersistenceMc _persistenceMc;
        private IPersistence _persistence;

        private bool _updating;
        private MasterViewModelBase _viewModel;
        private Device _device;

        #region Methods

        public void Activate(MasterViewModelBase viewModel, IPersistenceFactory factory, Device device)
        {
            _viewModel = viewModel;

            // Example: for "SinumerikOne" only _persistenceOne is created, and the 808D, 828D and
            // Mc fields are set to null, which also clears them on a repeated Activate.
            _persistence808D = device.DeviceTypeId == "Sinumerik808DAdvanced" ? factory.CreatePersistence808D() : null;
            _persistence828D = device.DeviceTypeId == "Sinumerik828D" ? factory.CreatePersistence828D() : null;
            _persistenceOne = device.DeviceTypeId == "SinumerikOne" ? factory.CreatePersistenceOne() : null;
            _persistenceMc = device.DeviceTypeId == "SinumerikMc" ? factory.CreatePersistenceMc() : null;
            // The general persistence is created for every device type, and the factory receives
            // the type id.
            _persistence = factory.CreatePersistence(device.DeviceTypeId);
            _device = device;
        }

        public Device GetDevice()
        {
            // Throws if Activate has not run yet.
            return _device ?? throw new InvalidOperationException();
        }

        public AxesModelMc GetAxesModelMc()
        {
            // Succeeds only after Activate with "SinumerikMc"; otherwise the PersistenceMc
            // accessor throws InvalidOperationException.
            return PersistenceMc.LoadAxesModel();
        }

        public AxesModel828D GetAxesModel828D()
        {
            return Persistence828D.LoadAxesModel();
        }

        public AxesModelOne GetAxesModelOne()
        {
            return PersistenceOne.LoadAxesModel();
        }

        public ControlPanelModel GetControlPanelModel()
        {
            return Persistence.LoadControlPanelModel();
        }

        public SinumerikOne.Documentation.Model.DocumentationModel GetDocumentationModel()
        {
            return Persistence.LoadDocumentationModel();
        }

        public PeripheryModel GetPeripheryModel()
        {
            return Persistence.LoadPeripheryModel();
        }

        public FilterSoftwareModel808DA GetFilterModel808DA()
        {
            return Persistence808D.LoadFilterSoftwareModel();
        }

        public FilterSoftwareModel828D GetFilterModel828D()
        {
            return Persistence828D.LoadFilterSoftwareModel();
        }

        public FilterSoftwareModelMc GetFilterModelMc()
        {
            return PersistenceMc.LoadFilterSoftwareModel();
        }

        public FilterSoftwareModelOne GetFilterModelOne()
        {
            return PersistenceOne.LoadFilterSoftwareModel();
        }

        public MotionControllerModel GetMotionControllerModel()
        {
            return Persistence.LoadMotionControllerModel();
        }

        public PanelModel GetPanelModelMc()
        {
            return PersistenceMc.LoadPanelModel();
        }

        public PanelsModel GetPanelsModel()
        {
            // Only SinumerikOne and Sinumerik828D have panels models here; any other type, or a
            // null device before Activate, falls to the default arm and throws.
            return _device?.DeviceTypeId switch
            {
                "SinumerikOne" => PersistenceOne.LoadPanelsModel(),
                "Sinumerik828D" => Persistence828D.LoadPanelsModel(),
                _ => throw new InvalidOperationException()
            };
        }

        public IpcModel GetIpcModel()
        {
            return _device?.DeviceTypeId switch
            {
                "SinumerikOne" => PersistenceOne.LoadIpcModel(),
                "Sinumerik828D" => Persistence828D.LoadIpcModel(),
                _ => throw new InvalidOperationException()
            };
        }

        public void RevertChanges()
        {
            // Reverting reloads through the view model's external-update path, which is skipped
            // while _updating is set.
            UpdatedExternally();
        }

        /// <summary>
        /// These single-model saves neither check nor set _updating, and they do not refresh the
        /// view model.
        /// </summary>
        public void TransactionCompleted(AxesModelMc axesModel)
        {
            PersistenceMc.Save(axesModel);
        }

        public void TransactionCompleted(AxesModel828D axesModel)
        {
            Persistence828D.Save(axesModel);
        }

        public void TransactionCompleted(AxesModelOne axesModel)
        {
            PersistenceOne.Save(axesModel);
        }

        public void TransactionCompleted(ControlPanelModel model)
        {
            Persistence.Save(model);
        }

        public void TransactionCompleted(MotionControllerModel model)
        {
            Persistence.Save(model);
        }

        public void TransactionCompleted(MotionControllerModel model, FilterSoftwareModel808DA filterSoftwareModel)
        {
            // Any call that arrives while the flag is set returns without saving; this includes a
            // call made during the view model's Update below.
            if (_updating) return;

            _updating = true;

            Persistence808D.Save(model, filterSoftwareModel);

            _viewModel?.Update();

            // The flag is cleared only on a normal return, so if Save or Update throws, _updating
            // stays true and every guarded method keeps returning early.
            _updating = false;
        }

        public void TransactionCompleted(MotionControllerModel model, FilterSoftwareModelOne filterSoftwareModel)
        {
            if (_updating) return;

            _updating = true;

            PersistenceOne.Save(model, filterSoftwareModel);

            _viewModel?.Update();

            _updating = false;
        }

        public void TransactionCompleted(PanelModel model)
        {
            PersistenceMc.Save(model);
        }

        public void TransactionCompleted(IpcModel ipcModel, FilterSoftwareModelOne softwareModel)
        {
            PersistenceOne.Save(ipcModel, softwareModel);
        }

        public void TransactionCompleted(IpcModel ipcModel, FilterSoftwareModel828D softwareModel)
        {
            Persistence828D.Save(ipcModel, softwareModel);
        }

        public void TransactionCompleted(AxesModelMc axesModel, FilterSoftwareModelMc softwareModel)
        {
            PersistenceMc.Save(axesModel, softwareModel);
        }

        public void TransactionCompleted(SinumerikOne.Documentation.Model.DocumentationModel model)
        {
            Persistence.Save(model);
        }

        public void TransactionCompleted(PeripheryModel model)
        {
            Persistence.Save(model);
        }

        public void TransactionCompleted(PanelsModel model)
        {
            // Uses the same device-type choice as GetPanelsModel, and also throws for other types.
            if (_device?.DeviceTypeId == "SinumerikOne")
                PersistenceOne.Save(model);
            else if (_device?.DeviceTypeId == "Sinumerik828D")
                Persistence828D.Save(model);
            else
                throw new InvalidOperationException();
        }

        public void TransactionCompleted(FilterSoftwareModel model)
        {
            if (_updating) return;

            _updating = true;

            // The save is chosen by the model's runtime type.
            switch (model)
            {
                case FilterSoftwareModel808DA model808Da:
                    Persistence808D.Save(model808Da);
                    break;
                case FilterSoftwareModel828D model828D:
                    Persistence828D.Save(model828D);
                    break;
                case FilterSoftwareModelMc modelMc:
                    PersistenceMc.Save(modelMc);
                    break;
                case FilterSoftwareModelOne modelOne:
                    PersistenceOne.Save(modelOne);
                    break;
                // This throw comes after _updating was set to true, so the flag stays set after an
                // unknown model type.
                default:
                    throw new ArgumentException("Unknown filter software model type");
            }

            _viewModel?.Update();

            _updating = false;
        }

        public void Updated()
        {
            // Refreshes the view model under the same guard, so nested update notifications are
            // ignored.
            if (_updating) return;

            _updating = true;

            _viewModel?.Update();

            _updating = false;
        }

        public void UpdatedExternally()
        {
            // Does not set the flag itself, so it only defers to a refresh that is already
            // running.
            if (_updating) return;

            _viewModel?.UpdatedExternally();
        }

        /// <summary>
        /// Each accessor turns a null field into InvalidOperationException, so the calling methods
        /// never receive null.
        /// </summary>
        private IPersistence808D Persistence808D => _persistence808D ?? throw new InvalidOperationException();
        private IPersistence828D Persistence828D => _persistence828D ?? throw new InvalidOperationException();
        private IPersistenceOne PersistenceOne => _persistenceOne ?? throw new InvalidOperationException();
        private IPersistenceMc PersistenceMc => _persistenceMc ?? throw new InvalidOperationException();
        private IPersistence Persistence => _persistence ?? throw new InvalidOperationException();

        #endregion
    }
}
