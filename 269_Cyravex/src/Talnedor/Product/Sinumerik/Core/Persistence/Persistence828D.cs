/*
 * Reads and writes the axes, filter and software, IPC, panel and motion controller settings of an
 * 828D device. Load methods read device properties and solution graph articles, falling back to
 * defaults when a value is missing or cannot be parsed. Save methods wrap each model in a command
 * and execute it at once. The combined saves join two commands in one UpdateTwoModelsCommand.
 * Filter and motion controller saves reload the current model first and pass it to the command
 * alongside the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class Persistence828D : PersistenceBase, IPersistence828D
    {
        #region Constructors and Destructors

        public Persistence828D(Device device, ISolutionGraph solutionGraph, IMotionControlAccessorProvider motionControlAccessProvider, ILocalizationService localizationService, ISolutionGraphAppComponent solutionGraphAppComponent = null, IProductService productService = null, IMessenger messenger = null)
            : base(device, solutionGraph, motionControlAccessProvider, localizationService, solutionGraphAppComponent, productService, messenger)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Each of the seven axis and channel counts comes from the device property of the same
        /// name.
        /// </summary>
        public AxesModel828D LoadAxesModel()
        {
            return new AxesModel828D
            {
                NcFeedAxes = TryParseProperty("NcFeedAxes"),
                NcPositionAxes = TryParseProperty("NcPositionAxes"),
                NcSpindles = TryParseProperty("NcSpindles"),
                NcAuxiliarySpindles = TryParseProperty("NcAuxiliarySpindles"),
                HandlingChannels = TryParseProperty("HandlingChannels"),
                MachiningChannels = TryParseProperty("MachiningChannels"),
                ModeGroups = TryParseProperty("ModeGroups")
            };
        }

        public override FilterSoftwareModel828D LoadFilterSoftwareModel()
        {
            // A missing or unmatched enum property falls back to that enum's default value.
            var model = new FilterSoftwareModel828D(GetStoredPpuMlfb())
            {
                ApplicationArea = (Enum.TryParse((Device.GetProperty("Filter.ApplicationArea"))?.ToString(), out ApplicationArea parsedApplicationArea) ? parsedApplicationArea : default(ApplicationArea)),
                SoftwarePackage = (Enum.TryParse((Device.GetProperty("Filter.SoftwarePackage"))?.ToString(), out SoftwarePackage parsedSoftwarePackage) ? parsedSoftwarePackage : default(SoftwarePackage)),
                MountingPosition = (Enum.TryParse((Device.GetProperty("Filter.MountingPosition"))?.ToString(), out MountingPosition parsedMountingPosition) ? parsedMountingPosition : default(MountingPosition)),
                DisclaimerAccepted = Device.GetKeyValueAsBool("SinumerikDisclaimerWarning")
            };

            // Both selections are counted per Mlfb by GetSoftwareWithCount.
            model.SelectedSoftwareWithCount.AddRange(GetSoftwareWithCount("Software"), true);
            model.SelectedCncSoftwareWithCount.AddRange(GetSoftwareWithCount("CncSoftware"), true);
            
            return model;
        }

        public IpcModel LoadIpcModel()
        {
            var result = new IpcModel();

            var ipcs = GetArticlesInContainer("Ipc").ToList();
            // An empty "Ipc" container returns an empty model without any solution graph lookups.
            if (!ipcs.Any())
            {
                return new IpcModel();
            }

            foreach (var ipc in ipcs)
            {
                // Accessories are the IPC's direct child articles in the solution graph, recorded
                // only by Mlfb.
                var accessories = SolutionGraph.GetDirectChildren<Article>(ipc);
                // A missing or malformed id becomes Guid.Empty, so several IPCs can carry the same
                // Guid.Empty id.
                var ipcId = Guid.TryParse((ipc.GetProperty("IpcItemId"))?.ToString(), out var ipcItemId) ? ipcItemId : Guid.Empty;
                result.Ipcs.Add(new IpcHelper
                {
                    Id = ipcId,
                    Mlfb = ipc.Mlfb,
                    HasIntegratedPanel = bool.TryParse((ipc.GetProperty("IpcHastIntegratedPanel"))?.ToString(), out bool ipcHasIntegratedPanel) && ipcHasIntegratedPanel,
                    Accessories = accessories.Select(x => x.Mlfb).ToList(),
                });
            }
            

            return result;
        }

        public void Save(AxesModel828D model)
        {
            // Unlike the filter save, no current model is loaded; the command receives only the
            // new axes model.
            new Update828DAxesCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, Messenger).Execute(null);
        }

        public void Save(FilterSoftwareModel828D model)
        {
            var loadedModel = LoadFilterSoftwareModel();
            var command = new Set828DFilterPropertiesCommand(Device, model, loadedModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger)
            {
                MarkAsNonDefault = true
            };
            command.Execute(null);
        }
        
        public void Save(AxesModel828D axesModel, FilterSoftwareModel828D softwareModel)
        {
            var loadedSoftwareModel = LoadFilterSoftwareModel();
            // The filter command here is built without setting MarkAsNonDefault, unlike in the
            // single filter save.
            var semAxes = new Set828DFilterPropertiesCommand(Device, softwareModel, loadedSoftwareModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);

            var axesCommand = new Update828DAxesCommand(Device, axesModel, SolutionGraph, SolutionGraphAppComponent, Messenger);

            // The axes command is passed first and the filter command second.
            new UpdateTwoModelsCommand(Device, axesCommand, semAxes).Execute(null);
        }

        public void Save(IpcModel ipcModel, FilterSoftwareModel828D softwareModel)
        {
            var ipcCommand = new Update828DIpcCommand(Device, ipcModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);

            var loadedFilterModel = LoadFilterSoftwareModel();
            // This save uses SetOneFilterPropertiesCommand, which takes only the device and the
            // two filter models.
            var filterCommand = new SetOneFilterPropertiesCommand(Device, softwareModel, loadedFilterModel)
            {
                MarkAsNonDefault = true
            };
            new UpdateTwoModelsCommand(Device, ipcCommand, filterCommand).Execute(null);
        }

        public void Save(PanelsModel model)
        {
            new UpdatePanelsCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger).Execute(null);
        }
        #endregion

        #region Methods

        private IEnumerable<KeyValuePair<string, int>> GetSoftwareWithCount(string containerType)
        {
            // An example: two articles with Mlfb A and one with Mlfb B give the pairs (A, 2) and
            // (B, 1).
            var softwareComponents = GetArticlesInContainer(containerType).GroupBy(a => a.Mlfb);
            // The query is deferred, so the container is only read when the caller enumerates the
            // result, for example in AddRange.
            return softwareComponents.Select(x => new KeyValuePair<string, int>(x.Key, x.Count()));
        }
        
        public override void Save(MotionControllerModel model)
        {
            // The stored controller is loaded first and passed with the new one to the
            // 828D-specific controller command.
            var loadedMotionControllerModel = LoadMotionControllerModel();
            new Set828DMotionControllerCommand(Device, model, loadedMotionControllerModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger).Execute(null);
        }
        #endregion
    }
}
