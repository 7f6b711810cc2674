/*
 * Reads and writes the filter and software selection of an 808D device. Loading builds a
 * FilterSoftwareModel808DA from device properties, using zero or the enum default for a missing or
 * unparsable value, and counts the articles in the "Software" and "CncSoftware" containers per
 * Mlfb. Each save first reloads the current model and hands the new and the loaded model to a
 * command. The combined save builds a motion controller command and a filter command and runs them
 * together through one UpdateTwoModelsCommand.
 */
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
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class Persistence808D : PersistenceBase, IPersistence808D
    {
        #region Fields

        /// <summary>
        /// The device is also given to the base class; this copy is passed on when the software
        /// model is constructed.
        /// </summary>
        private readonly Device _device;
        /// <summary>
        /// Only used to construct the software model in LoadFilterSoftwareModel.
        /// </summary>
        private readonly ISinumerikDataProvider _sinumerikDataProvider;

        #endregion

        #region Constructors and Destructors

        public Persistence808D(Device device, ISolutionGraph solutionGraph, ISinumerikDataProvider sinumerikDataProvider, IMotionControlAccessorProvider motionControlAccessorProvider, ILocalizationService localizationService, ISolutionGraphAppComponent solutionGraphAppComponent = null, IProductService productService = null, IMessenger messenger = null)
            : base(device, solutionGraph, motionControlAccessorProvider, localizationService, solutionGraphAppComponent, productService, messenger)
        {
            _device = device;
            _sinumerikDataProvider = sinumerikDataProvider;
        }

        #endregion

        #region Public Methods and Operators

        public override FilterSoftwareModel808DA LoadFilterSoftwareModel()
        {
            // The stored PPU Mlfb serves both as the constructor argument and as the initial
            // SelectedPpu.
            string ppuMlfb = GetStoredPpuMlfb();
            var softwareModel808DA = new FilterSoftwareModel808DA(ppuMlfb, _device, _sinumerikDataProvider, MotionControlAccessorProvider)
            {
                SelectedPpu = ppuMlfb,
            };

            // A missing or non-numeric property gives 0: "3" yields 3, while "abc" or null yields
            // 0.
            softwareModel808DA.RequiredAxes = int.TryParse((Device.GetProperty("Filter.MainAxes"))?.ToString(), out int parsedMainAxes) ? parsedMainAxes : 0;

            // Enum.TryParse takes a member name or a numeric string; a null or unmatched value
            // falls back to default(ApplicationArea).
            softwareModel808DA.ApplicationArea = System.Enum.TryParse((Device.GetProperty("Filter.ApplicationArea"))?.ToString(), out ApplicationArea parsedApplicationArea) ? parsedApplicationArea : default(ApplicationArea);

            softwareModel808DA.MountingPosition = System.Enum.TryParse((Device.GetProperty("Filter.MountingPosition"))?.ToString(), out MountingPosition parsedMountingPosition) ? parsedMountingPosition : default(MountingPosition);

            softwareModel808DA.Layout = System.Enum.TryParse((Device.GetProperty("Filter.Layout"))?.ToString(), out Layout parsedLayout) ? parsedLayout : default(Layout);

            softwareModel808DA.DisclaimerAccepted = Device.GetKeyValueAsBool("SinumerikDisclaimerWarning");
            // Only the exact string "Export" selects Variant.Export; any other string, a
            // non-string value or no value gives Variant.Default.
            softwareModel808DA.SelectedCncVariant = Device.GetProperty("CncSoftwareVersion") as string == "Export" ? Variant.Export : Variant.Default;
            // This defaults to true: a missing or unparsable value makes TryParse fail, and the
            // negation yields true. Only a stored "False" gives false, because TryParse succeeds
            // and the parsed value is false.
            softwareModel808DA.ApplyDefaultSoftwareArticlesSelection = !bool.TryParse((Device.GetProperty("ApplyDefaultSoftwareArticlesSelection"))?.ToString(), out bool applyDefaultSoftwareArticles) || applyDefaultSoftwareArticles;

            // Grouping by Mlfb turns repeated articles into counts: three articles with one Mlfb
            // become a single pair with count 3.
            var softwareComponents = GetArticlesInContainer("Software").GroupBy(a => a.Mlfb);
            softwareModel808DA.SelectedSoftwareWithCount.AddRange(softwareComponents.Select(x => new KeyValuePair<string, int>(x.Key, x.Count())), true);
            var cncSoftwareComponents = GetArticlesInContainer("CncSoftware").GroupBy(a => a.Mlfb);
            softwareModel808DA.SelectedCncSoftwareWithCount.AddRange(cncSoftwareComponents.Select(x => new KeyValuePair<string, int>(x.Key, x.Count())), true);

            return softwareModel808DA;
        }

        public void Save(FilterSoftwareModel808DA model)
        {
            // The current state is read before the command is built, so the command receives both
            // the incoming and the stored values.
            var loadedModel = LoadFilterSoftwareModel();
            var command = new Set808DAFilterPropertiesCommand(Device, model, loadedModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger)
            {
                MarkAsNonDefault = true
            };
            command.Execute(null);
        }
        
        /// <summary>
        /// The motion controller alone, through the same command that the combined save below uses.
        /// </summary>
        public override void Save(MotionControllerModel model)
        {
            var loadedMotionControllerModel = LoadMotionControllerModel();
            new SetOneMotionControllerCommand(Device, model, loadedMotionControllerModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger).Execute(null);
        }

        /// <summary>
        /// Both models are loaded before either command runs, so each command is built from the
        /// state as it was before this save.
        /// </summary>
        public void Save(MotionControllerModel model, FilterSoftwareModel808DA filterSoftwareModel)
        {
            var loadedMotionControllerModel = LoadMotionControllerModel();
            var motionControllerCommand = new SetOneMotionControllerCommand(Device, model, loadedMotionControllerModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);

            var loadedFilterModel = LoadFilterSoftwareModel();
            var filterCommand = new Set808DAFilterPropertiesCommand(Device, filterSoftwareModel, loadedFilterModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger)
            {
                MarkAsNonDefault = true
            };
            

            // The two commands are not executed one by one here; UpdateTwoModelsCommand receives
            // both and runs them.
            new UpdateTwoModelsCommand(Device, motionControllerCommand, filterCommand).Execute(null);
        }

        #endregion
    }
}
