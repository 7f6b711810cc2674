/*
 * Defines how each Sinumerik controller family loads and saves its configuration models for a
 * device. The factory creates either a base persistence chosen by device type or one of four
 * family-specific persistences. The base interface covers the models that all four derived
 * interfaces share, and each derived interface adds its own axes, panel, IPC and filter software
 * models. Combined Save overloads take two models, so related changes are written in a single
 * call.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Rules;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal interface IPersistenceFactory
    {
        /// <summary>
        /// Returns only the base interface; callers that need family-specific members use the typed
        /// creation methods.
        /// </summary>
        IPersistence CreatePersistence(string deviceType);
        IPersistenceOne CreatePersistenceOne();
        IPersistence808D CreatePersistence808D();
        IPersistence828D CreatePersistence828D();
        IPersistenceMc CreatePersistenceMc();
    }

    internal interface IPersistence
    {
        Device Device { get; }
        /// <summary>
        /// Exposes both the plain device and its wrapper as ISinumerikDevice.
        /// </summary>
        ISinumerikDevice WrappedDevice { get; }
        MotionControllerModel LoadMotionControllerModel();
        ControlPanelModel LoadControlPanelModel();
        DocumentationModel LoadDocumentationModel();
        PeripheryModel LoadPeripheryModel();
        FilterSoftwareModel LoadFilterSoftwareModel();

        void Save(MotionControllerModel model);
        void Save(ControlPanelModel model);
        void Save(PeripheryModel model);
        void Save(DocumentationModel model);
    }
    internal interface IPersistenceMc : IPersistence
    {
        PanelModel LoadPanelModel();
        AxesModelMc LoadAxesModel();

        void Save(AxesModelMc model);
        void Save(PanelModel model);
        void Save(AxesModelMc axesModel, FilterSoftwareModelMc softwareModel);
        /// <summary>
        /// Redeclares LoadFilterSoftwareModel with a more specific return type, which hides the
        /// base method. A call through IPersistence returns FilterSoftwareModel, while a call
        /// through IPersistenceMc returns FilterSoftwareModelMc. Because a class cannot have two
        /// methods that differ only in return type, an implementation must implement at least one
        /// of them explicitly.
        /// </summary>
        FilterSoftwareModelMc LoadFilterSoftwareModel();
        void Save(FilterSoftwareModelMc filterSoftwareModel);
    }

    internal interface IPersistence808D : IPersistence
    {
        /// <summary>
        /// Hides the base load method in the same way, returning the 808D type.
        /// </summary>
        FilterSoftwareModel808DA LoadFilterSoftwareModel();

        void Save(FilterSoftwareModel808DA model);
        void Save(MotionControllerModel model, FilterSoftwareModel808DA filterSoftwareModel);
    }

    internal interface IPersistence828D : IPersistence
    {
        AxesModel828D LoadAxesModel();
        /// <summary>
        /// Hides the base load method in the same way, returning the 828D type.
        /// </summary>
        FilterSoftwareModel828D LoadFilterSoftwareModel();
        IpcModel LoadIpcModel();
        PanelsModel LoadPanelsModel();

        void Save(AxesModel828D model);
        void Save(FilterSoftwareModel828D model);
        void Save(AxesModel828D axesModel, FilterSoftwareModel828D softwareModel);
        void Save(IpcModel ipcModel, FilterSoftwareModel828D softwareModel);
        void Save(PanelsModel model);
    }

    internal interface IPersistenceOne : IPersistence
    {
        AxesModelOne LoadAxesModel();
        IpcModel LoadIpcModel();
        PanelsModel LoadPanelsModel();

        void Save(AxesModelOne model);
        void Save(IpcModel model);
        void Save(PanelsModel model);
        void Save(IpcModel ipcModel, FilterSoftwareModelOne softwareModel);
        /// <summary>
        /// Hides the base load method in the same way, returning the One type.
        /// </summary>
        FilterSoftwareModelOne LoadFilterSoftwareModel();
        void Save(FilterSoftwareModelOne model);
        void Save(MotionControllerModel model, FilterSoftwareModelOne filterSoftwareModel);
    }
}
