/*
 * Tracks the models that a Sinumerik view edits. Activate supplies the master view model, the
 * persistence factory and the device, while the getters and notifications take no such arguments.
 * The getters return each family's current model, the TransactionCompleted overloads receive
 * finished edits, and RevertChanges, Updated and UpdatedExternally signal the other outcomes. The
 * overloads mirror the persistence Save overloads, including the paired axes, controller or IPC
 * with software forms.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal interface IUpdateHandler
    {
        void Activate(MasterViewModelBase viewModel, IPersistenceFactory factory, Device device);

        /// <summary>
        /// Provides one getter per model type; the Mc panel getter is GetPanelModelMc, while the
        /// 828D and One panels share GetPanelsModel.
        /// </summary>
        AxesModelMc GetAxesModelMc();
        AxesModel828D GetAxesModel828D();
        AxesModelOne GetAxesModelOne();
        ControlPanelModel GetControlPanelModel();
        Device GetDevice();
        FilterSoftwareModel808DA GetFilterModel808DA();
        FilterSoftwareModel828D GetFilterModel828D();
        FilterSoftwareModelOne GetFilterModelOne();
        FilterSoftwareModelMc GetFilterModelMc();
        MotionControllerModel GetMotionControllerModel();
        PanelModel GetPanelModelMc();
        IpcModel GetIpcModel();
        PanelsModel GetPanelsModel();
        DocumentationModel GetDocumentationModel();
        PeripheryModel GetPeripheryModel();

        void RevertChanges();
        /// <summary>
        /// Takes the base filter software type; none of the family-specific filter types has a
        /// single-model overload, and each of them appears only paired with an axes, controller or
        /// IPC model.
        /// </summary>
        void TransactionCompleted(FilterSoftwareModel model);
        void TransactionCompleted(AxesModelMc axesModel);
        void TransactionCompleted(AxesModel828D axesModel);
        void TransactionCompleted(AxesModelOne axesModel);
        void TransactionCompleted(ControlPanelModel model);
        void TransactionCompleted(MotionControllerModel model, FilterSoftwareModel808DA filterSoftwareModel);
        void TransactionCompleted(MotionControllerModel model, FilterSoftwareModelOne filterSoftwareModel);
        void TransactionCompleted(MotionControllerModel model);
        void TransactionCompleted(PanelModel model);
        void TransactionCompleted(IpcModel ipcModel, FilterSoftwareModelOne softwareModel);
        void TransactionCompleted(IpcModel ipcModel, FilterSoftwareModel828D softwareModel);
        void TransactionCompleted(AxesModelMc axesModel, FilterSoftwareModelMc softwareModel);
        void TransactionCompleted(DocumentationModel model);
        void TransactionCompleted(PeripheryModel model);
        void TransactionCompleted(PanelsModel model);

        void Updated();
        void UpdatedExternally();
    }
}
