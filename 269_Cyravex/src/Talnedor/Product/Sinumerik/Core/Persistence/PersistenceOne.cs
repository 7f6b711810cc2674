/*
 * Reads the Sinumerik One configuration stored on the device and its solution graph into view
 * models, and writes edited models back through update commands. The load methods rebuild models
 * from device properties and from the articles in named containers such as "Ipc", "Software" and
 * "CncSoftware". Each save builds a command over the shared Device, SolutionGraph, app component,
 * product service and messenger, then runs it with a null parameter. Saves that compare old and
 * new state load the current stored model first, and paired saves wrap two commands in one
 * UpdateTwoModelsCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal class PersistenceOne : PersistenceBase, IPersistenceOne
{
    public PersistenceOne(
        Device device,
        ISolutionGraph solutionGraph,
        ILocalizationService localizationService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        ISolutionGraphAppComponent solutionGraphAppComponent = null,
        IProductService productService = null,
        IMessenger messenger = null) : base(device, solutionGraph, motionControlAccessorProvider, localizationService, solutionGraphAppComponent, productService, messenger)
    {
    }

    #region IPersistenceOne Members

    public AxesModelOne LoadAxesModel()
    {
        return new AxesModelOne
        {
            CamTracks = ParseIntProperty("CamTracks"),
            ExternalEncoders = ParseIntProperty("ExternalEncoders"),
            MeasuringInputs = ParseIntProperty("MeasuringInputs"),
            NcFeedAxes = ParseIntProperty("NcFeedAxes"),
            NcPositionAxes = ParseIntProperty("NcPositionAxes"),
            NcSpindles = ParseIntProperty("NcSpindles"),
            NcAuxiliarySpindles = ParseIntProperty("NcAuxiliarySpindles"),
            OutputCams = ParseIntProperty("OutputCams"),
            PositionAxes = ParseIntProperty("PositionAxes"),
            RotationAxes = ParseIntProperty("RotationAxes"),
            SynchronizationAxes = ParseIntProperty("SynchronizationAxes"),
            ExternalPlcAuxiliaryAxes = ParseIntProperty("ExternalPlcAuxiliaryAxes"),
            ModeGroups = ParseIntProperty("ModeGroups"),
            MachiningChannels = ParseIntProperty("MachiningChannels"),
            CncRam = ParseDoubleProperty("CncRam"),
            PlcRam = ParseDoubleProperty("PlcRam")
        };
    }
    
    public IpcModel LoadIpcModel()
    {
        // ToList evaluates the container query once, so the Any check and the loop see the same
        // articles.
        var ipcArticles = GetArticlesInContainer("Ipc").ToList();

        if (!ipcArticles.Any())
        {
            // An empty container gives an empty model, the same result the loop would produce with
            // no items.
            return new IpcModel();
        }

        var model = new IpcModel();

        foreach (var ipcArticle in ipcArticles)
        {

            // Each IPC article's direct child articles are its accessories, kept only by their
            // Mlfb.
            var accessories = SolutionGraph.GetDirectChildren<Article>(ipcArticle).ToList();

            // A missing or unparsable IpcItemId becomes Guid.Empty instead of failing the load.
            if (!Guid.TryParse(ipcArticle.GetProperty("IpcItemId")?.ToString(), out var id))
            {
                id = Guid.Empty;
            }
            // HasIntegratedPanel is true only when the property parses as true; a missing or
            // unparsable value gives false.
            model.Ipcs.Add(new IpcHelper
            {
                Id = id,
                Mlfb = ipcArticle.Mlfb,
                HasIntegratedPanel = (bool.TryParse(ipcArticle.GetProperty("IpcHastIntegratedPanel")?.ToString(), out var hasIntegratedPanel) && hasIntegratedPanel),
                Accessories = accessories.Select(x => x.Mlfb).ToList()
            });
        }
        return model;
    }

    public void Save(AxesModelOne model)
    {
        new UpdateOneAxesCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, Messenger).Execute(null);
    }

    public void Save(IpcModel model)
    {
        new UpdateIpcCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger).Execute(null);
    }

    public void Save(PanelsModel model)
    {
        new UpdatePanelsCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger).Execute(null);
    }
    
    public override void Save(MotionControllerModel model)
    {
        // The stored controller model is read before the command is built, so the command receives
        // the pre-save state as its old model.
        var oldModel = LoadMotionControllerModel();

        new SetOneMotionControllerCommand(Device, model, oldModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger).Execute(null);
    }

    public void Save(IpcModel ipcModel, FilterSoftwareModelOne softwareModel)
    {
        var updateIpcCommand = new UpdateIpcCommand(Device, ipcModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);

        // The current filter state is loaded as the old model the filter command compares against.
        var filterModel = LoadFilterSoftwareModel();

        var setOneFilterModelCommand = new SetOneFilterPropertiesCommand(Device, softwareModel, filterModel)
        {
            MarkAsNonDefault = true
        };

        // The IPC and filter updates run inside one combined command rather than as two separate
        // executions.
        new UpdateTwoModelsCommand(Device, updateIpcCommand, setOneFilterModelCommand).Execute(null);
    }

    public override FilterSoftwareModelOne LoadFilterSoftwareModel()
    {
        // The stored PPU Mlfb is both passed to the constructor and set as SelectedPpu.
        var ppu = GetStoredPpuMlfb();

        var model = new FilterSoftwareModelOne(ppu)
        {
            SelectedPpu = ppu,
            DisclaimerAccepted = Device.GetKeyValueAsBool("SinumerikDisclaimerWarning")
        };

        // Only the exact string "Export" selects the Export variant; any other value, a missing
        // property or a non-string gives Default.
        model.SelectedCncVariant = ((Device.GetProperty("CncSoftwareVersion") as string) == "Export") ? Model.Variant.Export : Model.Variant.Default;

        // Defaults to true unless the property parses as a bool: missing or "abc" gives true,
        // "False" gives false, "True" gives true.
        model.ApplyDefaultSoftwareArticlesSelection = !bool.TryParse(Device.GetProperty("ApplyDefaultSoftwareArticlesSelection")?.ToString(), out var applyDefault) || applyDefault;

        // Articles are counted per Mlfb, so three articles with Mlfb A and one with B give {A: 3,
        // B: 1}, overwriting any existing entries.
        model.SelectedSoftwareWithCount.AddRange(GetArticlesInContainer("Software").GroupBy(a => a.Mlfb).Select(x => new KeyValuePair<string, int>(x.Key, x.Count())), overwrite: true);

        model.SelectedCncSoftwareWithCount.AddRange(GetArticlesInContainer("CncSoftware").GroupBy(a => a.Mlfb).Select(x => new KeyValuePair<string, int>(x.Key, x.Count())), overwrite: true);

        return model;
    }

    public void Save(FilterSoftwareModelOne model)
    {
        // The stored filter state is loaded first and handed to the command as its old model.
        var filterPropertiesModel = LoadFilterSoftwareModel();

        new SetOneFilterPropertiesCommand(Device, model, filterPropertiesModel)
        {
            MarkAsNonDefault = true
        }
        .Execute(null);
    }

    /// <summary>
    /// Updates model, filter and software in one undo action.
    /// </summary>
    public void Save(MotionControllerModel model, FilterSoftwareModelOne filterSoftwareModel)
    {
        // Both old models are loaded before either command runs, so each captures the state from
        // before this save.
        var oldModel = LoadMotionControllerModel();

        var setOneMotionControlModel = new SetOneMotionControllerCommand(Device, model, oldModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);

        var filterModel = LoadFilterSoftwareModel();

        var setOneFilterModelCommand = new SetOneFilterPropertiesCommand(Device, filterSoftwareModel, filterModel)
        {
            MarkAsNonDefault = true
        };

        // The controller and filter commands are executed together through one combined command,
        // controller first, then filter.
        new UpdateTwoModelsCommand(Device, setOneMotionControlModel, setOneFilterModelCommand).Execute(null);
    }

    #endregion

}
