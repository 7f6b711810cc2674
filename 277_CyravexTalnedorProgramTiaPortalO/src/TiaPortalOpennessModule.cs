// Missing from the first commit: the Prism module that 267's bootstrapper adds for the engineering-portal exchange; it opens the
// import or export popup when 016's TiaPortalOpenness commands select the "TiaPortalOpenness" dialog module.
using System.IO;
using System.Windows.Forms;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ValueObjects;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Export;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Import;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Import.Popups;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Export;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import.Popups;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness;

public class TiaPortalOpennessModule : IModule
{
    private readonly IUnityContainer _container;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;

    public TiaPortalOpennessModule(IUnityContainer container, IStateMachineClientApplication stateMachineClientApplication)
    {
        _container = container;
        _stateMachineClientApplication = stateMachineClientApplication;
    }

    public void Initialize()
    {
        _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnModuleSelected,
            state => state.AppModule == MasterViewModel.ApplicationModuleName);
    }

    private void OnModuleSelected(ModuleInDialogSelectedState state)
    {
        var metaInfo = state.AdditionalInformation as TiaPortalOpennessMetaInfo
                       ?? throw new TiaPortalOpennessException("AdditionalInformation is not a TiaPortalOpennessMetaInfo");

        // Each opening works on its own wrapper: the local graph and the choices of one exchange don't carry over.
        var serviceWrapper = _container.Resolve<ServiceWrapper>();

        if (metaInfo.OperationMode == OperationModes.Import)
        {
            ShowImport(metaInfo, serviceWrapper);
        }
        else
        {
            var viewModel = new ExportViewModel(metaInfo, serviceWrapper, _container.Resolve<IAppComponent>());
            viewModel.Refresh();
            serviceWrapper.PopupService.ShowModal<ExportPopupView>(viewModel);
            viewModel.Reset();
        }

        _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
    }

    private void ShowImport(TiaPortalOpennessMetaInfo metaInfo, ServiceWrapper serviceWrapper)
    {
        var importResult = LoadImportFile(metaInfo, serviceWrapper);
        if (importResult.Result != DialogResult.OK)
        {
            return;
        }

        if (!importResult.FileLoaded)
        {
            var errorViewModel = new LoadFileErrorPopupViewModel();
            serviceWrapper.PopupService.ShowModal<LoadFileErrorPopupView>(errorViewModel);
            return;
        }

        var viewModel = new ImportViewModel(metaInfo, serviceWrapper);
        viewModel.Refresh();
        viewModel.SuccessfullyLoaded = true;
        serviceWrapper.PopupService.ShowModal<ImportPopupView>(viewModel);
        viewModel.Reset();
    }

    /// <summary>
    /// Asks for the exchange file and imports it into the wrapper's local graph, which the import configurator then works on.
    /// </summary>
    private ImportResult LoadImportFile(TiaPortalOpennessMetaInfo metaInfo, ServiceWrapper serviceWrapper)
    {
        var fileDialog = serviceWrapper.DialogService.CreateOpenFileDialog("aml", _container.Resolve<IAppComponent>().GetTiaFileFormat());
        var dialogResult = fileDialog.ShowDialog();
        if (dialogResult != DialogResult.OK)
        {
            return new ImportResult(dialogResult, false);
        }

        return new ImportResult(dialogResult, ImportFile(metaInfo, serviceWrapper, fileDialog.FileName));
    }

    /// <summary>
    /// Reads the exchange file through the AML import service; false when it yields no graph.
    /// </summary>
    public static bool ImportFile(TiaPortalOpennessMetaInfo metaInfo, ServiceWrapper serviceWrapper, string fileName)
    {
        try
        {
            using var stream = File.OpenRead(fileName);
            using var informations = serviceWrapper.AmlProjectImportExportService.ImportAsync(stream).GetAwaiter().GetResult();
            if (informations?.ImportGraph == null)
            {
                return false;
            }

            serviceWrapper.LocalSolutionGraph = informations.ImportGraph;
            serviceWrapper.ApcVersion = (Cyravex.Aml.Apc.Common.ApcVersion)informations.ApcVersion;
            serviceWrapper.HeaderInfos = informations.WriterHeaderInfo;
            metaInfo.LocalSolutionGraph = informations.ImportGraph;
            return true;
        }
        catch (System.Exception exception)
        {
            Cyravex.Logging.GLog.Error(typeof(TiaPortalOpennessModule), exception);
            return false;
        }
    }
}
