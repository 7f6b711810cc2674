/*
 * Exports the shared solution graph to an XML file and imports such a file into a new graph.
 * Export asks for a target file and serializes the graph with the assembly title and version,
 * leaving out blacklisted properties. Import closes the current file, loads the XML into
 * _xmlDocument and runs RepairMlfbs, which asks the state machine to show the "MlfbConverter"
 * dialog. The result message from that dialog rewrites OrderNumber attributes in that same
 * document. The rewrite reaches the imported data only if the result arrives before RepairMlfbs
 * returns, because the root element is deserialized right afterwards. Both directions record
 * device counts per type as statistics, and _xmlFilePath carries the last used directory between
 * dialogs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Base.SelectionTool.States;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows;
using Forms = System.Windows.Forms;

namespace Cyravex.SelectionTool.Program.App;

public class ImportExportAppComponent: IImportExportCommandContext
{
    #region Structs
    /// <summary>
    /// Nested constant holder; the "xml" extension is used for both the save and the open dialog.
    /// </summary>
    private struct Defaults
    {
        public struct File
        {
            public const string Extension = "xml";
        }
    }
    #endregion

    private readonly IMessenger _messenger;
    private readonly IProductService _productService;
    private readonly IChangeTrackingService _changeTrackingService;

    private ISolutionGraph _solutionGraph;
    private ITextAppComponent _textAppComponent;
    /// <summary>
    /// Loaded import document, shared between OnXmlImportExecute, RepairMlfbs and the converter
    /// result handler. It is never cleared, so it keeps the last loaded file.
    /// </summary>
    private XDocument _xmlDocument;

    /// <summary>
    /// Last directory chosen in either dialog, passed as the initial path to the next one; starts
    /// empty.
    /// </summary>
    private string _xmlFilePath = string.Empty;

    private IDialogService DialogService { get; }
    private readonly ICommandService _commandService;
    private readonly IStatisticsService _statisticsService;
    public ImportExportAppComponent(IMessenger messenger, IProductService productService, IChangeTrackingService changeTrackingService, ICommandService commandService, IStatisticsService statisticsService, IDialogService dialogService)
    {
        // Only these three are null-checked; the command, statistics and dialog services are
        // stored as given.
        ArgumentNullException.ThrowIfNull(messenger, $"{nameof(messenger)}");
        ArgumentNullException.ThrowIfNull(productService, $"{nameof(productService)}");
        ArgumentNullException.ThrowIfNull(changeTrackingService, $"{nameof(changeTrackingService)}");

        DialogService = dialogService;

        _messenger = messenger;
        _productService = productService;
        _changeTrackingService = changeTrackingService;
        _commandService = commandService;
        _statisticsService = statisticsService;

        // Every FileOpenTechMessage, including the one this class publishes after an import, makes
        // the command service raise its context-changed notification.
        _messenger.Subscribe<FileOpenTechMessage>(OnFileOpen);
    }

    public bool OnXmlExportCanExecute()
    {
        // Export is possible only when the lazily resolved graph currently has a solution.
        return null != SolutionGraph.GetSolution();
    }

    public void OnXmlExportExecute()
    {
        // A null dialog service yields a null dlg, and the inequality check then returns without
        // exporting.
        var dlg = DialogService?.CreateSaveFileDialog(Defaults.File.Extension, "Export Files", _xmlFilePath, "");
        if (dlg?.ShowDialog() != Forms.DialogResult.OK)
        {
            return;
        }

        try
        {
            // set current path
            var dlgFile = new FileInfo(dlg.FileName);
            _xmlFilePath = dlgFile.DirectoryName;

            var configurator = ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyTitle;
            var version = ServiceLocator.Current.GetInstance<IAppAssemblyService>().GetEntryAssemblyVersion();

            using (var exportService = new ExportFileXmlSerializer())
            {
                exportService.ConfigInfo.Configurator = configurator;
                exportService.ConfigInfo.Version = version;

                // The predicate keeps a property only if its key matches none of
                // PropertiesBlackList.PropertyKeys; for example, a property whose key is in that
                // list is left out of the file.
                exportService.Serialize(SolutionGraph, dlg.FileName, true, property => PropertiesBlackList.PropertyKeys.All(key => key != property.Key));
            }
            
            // Counts devices per DeviceTypeId as strings; three devices of type A and one of type
            // B give {A: "3", B: "1"}.
            var dictionary = SolutionGraph.GetIdentifiables<Device>()
                .GroupBy(device => device.DeviceTypeId)
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count().ToString());

            _statisticsService.RecordAsync(
                StatisticsEventIds.ExportSolution,
                dictionary);
        }
        catch (Exception e)
        {
            // Any export failure is only logged, wrapped with this message; the user sees no
            // dialog.
            GLog.Error(this, new ImportExportAppComponentException("Could not export solution graph in xml format. Look at inner excpetion.", e));
        }
    }

    public bool OnXmlImportCanExecute()
    {
        // Import is always enabled, since it first closes whatever is open.
        return true;
    }

    public void OnXmlImportExecute()
    {
        // Returning below leaves the existing solution untouched and shows no file dialog.
        new FileCloseCommand().Execute(null);
        
        //If a solution still exists, it means the close was unsuccessful
        if(null != SolutionGraph.GetDefaultProject())
            return;
        
        var dlg = DialogService?.CreateOpenFileDialog(Defaults.File.Extension, "Import Files", _xmlFilePath, "");
        if (dlg?.ShowDialog() != Forms.DialogResult.OK)
        {
            return;    
        }

        try
        {
            // set current path
            var dlgFile = new FileInfo(dlg.FileName);
            _xmlFilePath = dlgFile.DirectoryName;
            // Deserialization fills a fresh graph, not the shared one; it reaches the rest of the
            // program only through the published FileOpenTechMessage.
            var solutionGraph = new SolutionGraph();
            using (var importService = new ImportFileXmlDeserializer(_productService))
            {
                // The document is loaded into the field before RepairMlfbs so that the converter
                // result handler can rewrite its order numbers in place.
                _xmlDocument = XDocument.Load(dlg.FileName);
                RepairMlfbs();
                var rootElement = _xmlDocument?.Elements().FirstOrDefault();
                // With no root element the method returns without publishing or recording
                // statistics.
                if(rootElement == null)
                    return;

                importService.Deserialize(solutionGraph, rootElement);
                _messenger.Publish(new FileOpenTechMessage(this)
                {
                    File = dlg.FileName,
                    SolutionGraph = solutionGraph
                });
                // The freshly imported content is flagged as changed after the open message has
                // been published.
                _changeTrackingService.Manager.HasSubjectChanged = true;
            }

            var dictionary = solutionGraph.GetIdentifiables<Device>()
                .GroupBy(device => device.DeviceTypeId)
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count().ToString());
            
            _statisticsService.RecordAsync(
                StatisticsEventIds.ImportSolution,
                dictionary);
        }
        catch (IOException e)
        {
            GLog.Error(this, e);
            DialogService.ShowLocalizedMessageBox(TextAppComponent,TextIds.File.NoAccess, ApplicationTitle, null, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
            DialogService.ShowLocalizedMessageBox(TextAppComponent, TextIds.File.Invalid, ApplicationTitle, null, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Let the user choose the new mlfb code
    /// </summary>
    private void RepairMlfbs()
    {
        // The handler is subscribed before Process runs so that a result sent while the dialog is
        // handled is received. The handler unsubscribes itself, so each call reacts to one result
        // message.
        _messenger.Subscribe<ConvertMlfbsResultTechMessage>(OnConvertMlfbsResultTechMessage);
        
        // Collects the distinct OrderNumber values of all "article" elements. An article element
        // without that attribute makes .Value throw, and the import then ends in the general catch
        // with the Invalid message.
        var mlfbs = _xmlDocument.Descendants("article").Select(elm => elm.Attribute("OrderNumber").Value).Distinct();
        // A throwaway graph holding one article per distinct order number, handed to the converter
        // dialog as AdditionalInformation.
        var subGraph = SolutionFactory.CreateGraphWithSolutionAndProject("SubGraphSolution", "SubGraphProject");
        var articleContainer = SolutionFactory.CreateArticleContainer("SingleArticles");
        var articles = mlfbs.Select(SolutionFactory.CreateArticle);
        ArticleContainerHelper.AddArticles(subGraph, articleContainer, articles.ToArray(), true);
        
        var stateMachineClient = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
        var currentState = stateMachineClient.GetCurrentState() as ApplicationModuleSelectedState;
        var message = new DialogModuleSelectedTechMessage(this, "MlfbConverter", currentState?.AppModule, "Project")
        {
            AdditionalInformation = subGraph
        };
        stateMachineClient.Process(message);
    }

    /// <summary>
    /// Convert new mlfb into xml document
    /// </summary>
    private void OnConvertMlfbsResultTechMessage(ConvertMlfbsResultTechMessage message)
    {
        // Unsubscribing comes first so that no subscription is left behind even on abort or a null
        // document.
        _messenger.Unsubscribe<ConvertMlfbsResultTechMessage>(OnConvertMlfbsResultTechMessage);

        // On abort the document keeps its original order numbers and the import goes on with them.
        if (message.IsConverterAbort)
        {
            return;
        }

        if (_xmlDocument == null)
        {
            return;
        }

        // Each mapping's key is the order number to replace and its value is the replacement;
        // {"A1": "B2"} rewrites every article whose OrderNumber is "A1" to "B2".
        foreach (var mlfbMapping in message.InvalidMlfbsRelations)
        {
            _xmlDocument.Descendants("article").Where(elm => elm.Attribute("OrderNumber").Value == mlfbMapping.Key).ToList().ForEach(elm =>
            {
                elm.Attribute("OrderNumber")?.SetValue(mlfbMapping.Value);
            });
        }
    }

    private void OnFileOpen(FileOpenTechMessage obj)
    {
        _commandService.RaiseContextChanged();
    }

    /// <summary>
    /// Resolved from the service locator on first use and cached for the lifetime of this instance.
    /// </summary>
    private ISolutionGraph SolutionGraph => _solutionGraph ?? (_solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>());
    /// <summary>
    /// Unlike the cached properties, the title is resolved on every access.
    /// </summary>
    private string ApplicationTitle => ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyTitle;
    private ITextAppComponent TextAppComponent => _textAppComponent ?? (_textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>());
}
