// AppComponent: the program's session and project file, which the shell registers for four interfaces (missing from the first commit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Converters;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.MailInfo;
using Cyravex.Messaging;
using Cyravex.Net;
using Cyravex.Reflection;
using Cyravex.Runtime.Serialization;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Platform.Services.Mail;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Structures;
using Cyravex.Transaction;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Forms = System.Windows.Forms;
using FileInfo = Cyravex.IO.FileInfo;
using FilePlatforms = Cyravex.IO.FilePlatforms;
using IProductService = Cyravex.Business.SelectionTool.Services.IProductService;

namespace Cyravex.SelectionTool.Program.App;

/// <summary>
/// The running program's session and its project file: opens, saves and closes .tia files (the solution graph with the
/// plug-ins' structured contexts, <see cref="TiaFileSerializer" />), keeps the current file and the recent-project list,
/// runs the MLFB converter over loaded graphs and hands mails to the mail viewer or the mail program. The program's
/// solution graph takes the opened graph (also one that another sender publishes as opened), gets the new solution and is
/// emptied on close. A ".tiacloud" file is a cloud project: it is saved to its temporary file and uploaded, and released
/// on close.
/// </summary>
public class AppComponent : SubscriberSerializer<string, XElement>, IAppComponent, ICommandContext, IStructuredContextService
{
    private const string TiaExtension = "tia";
    private const string CloudExtension = ".tiacloud";
    private const string SubscriptionsElement = "Subscriptions";
    private const string SubscriptionElement = "Subscription";
    private const string SubscriberAttribute = "Subscriber";

    private readonly User _user;
    private readonly string _startProjectPath;

    private FileProperties _fileProperties;
    private bool _opening;
    private Guid _sessionId;
    private StructuredContextContainer _structuredContextContainer;

    public AppComponent(IDialogService dialogService, IPopupService popupService)
    {
        _user = new User(dialogService, popupService);
        Messenger.Subscribe<FileOpenTechMessage>(OnFileOpen);
    }

    /// <summary>
    /// The project at <paramref name="startProjectPath" /> is opened once the application has loaded.
    /// </summary>
    public AppComponent(IDialogService dialogService, IPopupService popupService, string startProjectPath)
        : this(dialogService, popupService)
    {
        _startProjectPath = startProjectPath;
        StateMachineClientApplication.Subscribe<ApplicationLoadedState>(OnApplicationLoaded);
    }

    #region IAppComponent, IStructuredContextService

    public Guid SessionId => _sessionId == Guid.Empty ? _sessionId = Guid.NewGuid() : _sessionId;

    public FileProperties FileProperties => _fileProperties ??= new FileProperties { ActivTiaFilePath = string.Empty };

    /// <summary>
    /// The structured contexts of the open project; a new, opened or closed project brings its own container, which the
    /// plug-in storage and the project navigation receive.
    /// </summary>
    public StructuredContextContainer StructuredContextContainer => _structuredContextContainer ??= new StructuredContextContainer();

    #endregion

    #region ICommandContext

    public FileProperties GetFileProperties() => FileProperties;

    public bool IsFileOpened() => SolutionGraph.GetSolution() != null;

    /// <summary>
    /// Hands the graph to the MLFB converter dialog and replaces the numbers the user chose in the graph and in the
    /// stored user selections.
    /// </summary>
    public void ConvertMlfbs(ISolutionGraph graph)
    {
        ConvertMlfbsOf(graph);
    }

    /// <summary>
    /// Reads a project file: the graph is repaired for the program's version and, unless
    /// <paramref name="withoutMlfbConverter" /> is set, goes through the MLFB converter. With
    /// <paramref name="loadAsSolution" /> the file's structured contexts become the program's. Null when the file cannot
    /// be read, is newer than the program, a plug-in refuses it or the conversion was cancelled.
    /// </summary>
    public LoadTiaSolutionResult ReadTiaFile(string file, bool loadAsSolution, bool withoutMlfbConverter)
    {
        var result = Read(file, withoutMlfbConverter, out var contexts, out var root);
        if (result != null && loadAsSolution)
        {
            TakeStructuredContexts(contexts, root);
        }

        return result;
    }

    private LoadTiaSolutionResult Read(string file, bool withoutMlfbConverter, out StructuredContextContainer contexts, out XElement root)
    {
        ITiaFileSerializer serializer;
        contexts = null;
        var programVersion = TiaFileSerializerFactory.Construct().Version;
        try
        {
            root = XElement.Load(file);
            serializer = TiaFileSerializerFactory.Construct();
            serializer.Deserialize(root);
        }
        catch (IOException e)
        {
            root = null;
            GLog.Error(this, e);
            ShowMessage(TextIds.File.NoAccess, PopupIcon.Error);
            return null;
        }
        catch (Exception e)
        {
            root = null;
            GLog.Error(this, new AppComponentException($"Could not read the project file '{file}'.", e));
            ShowMessage(TextIds.FileOpenIds.UnknownFormatTitle, TextIds.FileOpenIds.UnknownFormatContent, PopupIcon.Error);
            return null;
        }

        // A file written by a newer program may hold what this one cannot keep.
        if (!string.IsNullOrEmpty(serializer.Version) && !string.IsNullOrEmpty(programVersion)
            && AssemblyHelper.CompareVersions(programVersion, serializer.Version) < 0)
        {
            ShowMessage(TextIds.File.NewerVersion, PopupIcon.Error);
            return null;
        }

        var graph = serializer.SolutionGraph;
        // The plug-ins may refuse the file's version (or the user refuses a plug-in's migration), as on a library import.
        if (!string.IsNullOrEmpty(serializer.Version)
            && ServiceLocator.Current.GetInstance<IPluginRepository>().PluginDeniesLoading(graph, serializer.Version, programVersion))
        {
            Messenger.Publish(new FileOpenCancelledTechMessage(this));
            return null;
        }

        var popupToShow = Repair(graph, serializer.Version, programVersion);

        if (!withoutMlfbConverter && !ConvertMlfbsOf(graph))
        {
            Messenger.Publish(new FileOpenCancelledTechMessage(this));
            return null;
        }

        contexts = serializer.StructuredContextContainer;
        return new LoadTiaSolutionResult(graph, popupToShow);
    }

    /// <summary>
    /// Offered unless an open runs (the converter dialog of one may be up); it closes the open project first.
    /// </summary>
    public bool OnFileOpenCanExecute() => !_opening;

    /// <summary>
    /// Reads the file, closes the open project (the user may keep it) and publishes the file as the program's solution.
    /// A file that cannot be read leaves the open project as it is.
    /// </summary>
    public LoadTiaSolutionResult OnFileOpenExecute(string filePath, bool withoutMlfbConverter, bool addInRecentFiles, bool applyAsCurrentFile)
    {
        _opening = true;
        try
        {
            var result = Read(filePath, withoutMlfbConverter, out var contexts, out var root);
            if (result == null || (IsFileOpened() && !CloseFile()))
            {
                return LoadTiaSolutionResult.Empty;
            }

            TakeStructuredContexts(contexts, root);
            FileProperties.ActivTiaFilePath = applyAsCurrentFile ? filePath : string.Empty;
            TakeOpenedGraph(result.SolutionGraph);
            Messenger.Publish(new FileOpenTechMessage(this)
            {
                File = filePath,
                SolutionGraph = SolutionGraph
            });
            // A project that was not taken as the current file is new to the user and must be saved under a name.
            ChangeTracking.Manager.HasSubjectChanged = !applyAsCurrentFile;
            StructuredContextContainer.HasChanged = false;

            if (addInRecentFiles)
            {
                AddRecentProject(filePath);
            }

            return result;
        }
        finally
        {
            _opening = false;
        }
    }

    public bool OnFileNewCanExecute() => !_opening;

    /// <summary>
    /// Closes the open project (the user may keep it) and asks for a new solution named <paramref name="fileName" />.
    /// </summary>
    public void OnFileNewExecute(string fileName, bool inclusiveNewProject, bool inTransaction)
    {
        if (IsFileOpened() && !CloseFile())
        {
            return;
        }

        FileProperties.ActivTiaFilePath = string.Empty;
        SetStructuredContextContainer(new StructuredContextContainer());
        CreateSolution(string.IsNullOrEmpty(fileName) ? TextProvider.GetText(ApplicationTextIds.Solution.DefaultName) : fileName, inclusiveNewProject, inTransaction);
        Messenger.Publish(new FileNewTechMessage(this)
        {
            FileName = fileName,
            InclusiveNewProject = inclusiveNewProject,
            InTransaction = inTransaction
        });
    }

    public bool OnFileCloseCanExecute() => IsFileOpened();

    public void OnFileCloseExecute()
    {
        CloseFile();
    }

    public bool OnFileSaveAsCanExecute() => IsFileOpened();

    /// <summary>
    /// Saves the solution to <paramref name="filePath" /> (asked for when null). Unless <paramref name="asCopyOnly" />,
    /// the file becomes the current one. False when nothing was saved.
    /// </summary>
    public bool OnFileSaveAsExecute(string filePath = null, bool asCopyOnly = false)
    {
        filePath ??= AskForSaveFilePath();
        if (string.IsNullOrEmpty(filePath))
        {
            return false;
        }

        if (!SaveFile(filePath, SolutionGraph))
        {
            return false;
        }

        if (!asCopyOnly)
        {
            FileProperties.ActivTiaFilePath = filePath;
            AddRecentProject(filePath);
            OnSaved(filePath);
        }

        return true;
    }

    public bool OnFileSaveCanExecute() => IsFileOpened();

    /// <summary>
    /// With a stream, writes <paramref name="graphToSave" /> (the solution when null) into it and leaves the current file
    /// alone (the auto-save). Without, saves the solution to the current file, or asks for one.
    /// </summary>
    public void OnFileSaveExecute(Stream solutionStream, ISolutionGraph graphToSave = null)
    {
        if (solutionStream != null)
        {
            var graph = graphToSave ?? SolutionGraph;
            Serialize(graph).Save(solutionStream);
            Messenger.Publish(new FileSaveTechMessage(this) { IsAutoSave = true });
            return;
        }

        var filePath = FileProperties.ActivTiaFilePath;
        if (string.IsNullOrEmpty(filePath))
        {
            OnFileSaveAsExecute();
            return;
        }

        if (SaveFile(filePath, graphToSave ?? SolutionGraph))
        {
            OnSaved(filePath);
        }
    }

    public bool OnShowSendMailViewerCanExecute() => IsFileOpened();

    /// <summary>
    /// Via the mail client, opens the user's mail program with the mail's subject and body; the attachments are written
    /// to a folder whose files the body lists (a mail link carries no files). Otherwise the mail viewer dialog opens with
    /// the additional information.
    /// </summary>
    public void OnShowSendMailViewerExecute(MailContexts? mailContext, bool viaMailClient, object additionalInformations, SendMailInfo sendMailInfo)
    {
        if (!viaMailClient || sendMailInfo == null)
        {
            var currentState = StateMachineClientApplication.GetCurrentState();
            var backgroundModule = (currentState as ApplicationModuleSelectedState)?.AppModule;
            var view = currentState is ModuleInPortalSelectedState ? "Portal" : "Project";
            StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "SendMailViewer", backgroundModule, view)
            {
                AdditionalInformation = additionalInformations
            });
            return;
        }

        // Subject and body come as text ids or as text (a text without id reads as itself).
        var subject = TextProvider.GetText(sendMailInfo.MailSubject);
        var body = TextProvider.GetText(sendMailInfo.MailBody);
        var files = WriteAttachments(mailContext ?? MailContexts.Unknown, additionalInformations, sendMailInfo);
        if (files.Count > 0)
        {
            body = string.Join(Environment.NewLine, new[] { body, string.Empty }.Concat(files));
        }

        if (!ServiceLocator.Current.GetInstance<IMailService>().OpenInMailClient(string.Empty, subject, body))
        {
            ShowMessage(TextIds.Error.NoMailClientTitle, TextIds.Error.NoMailClientMessage, PopupIcon.Error);
        }
    }

    /// <summary>
    /// Before the program ends, the open project is closed: the user may save changes and a cloud project is released.
    /// </summary>
    public void OnApplicationCloseExecute()
    {
        if (IsFileOpened())
        {
            CloseFile();
        }
    }

    #endregion

    #region File

    private void AddRecentProject(string filePath)
    {
        var recent = new FileInfo { LastWriteTime = DateTime.Now };
        if (IsCloudFile(filePath))
        {
            var solution = SolutionGraph.GetSolution();
            recent.Platform = FilePlatforms.Cloud;
            recent.Id = solution?.Id;
            recent.Name = solution?.Name ?? Path.GetFileNameWithoutExtension(filePath);
        }
        else
        {
            recent.Platform = FilePlatforms.Local;
            recent.Refresh(filePath);
        }

        AppSettings.AddRecentProject(recent);
    }

    /// <summary>
    /// Asks whether to save a changed project first (Cancel keeps it open), releases a cloud project and publishes the
    /// close. True when the project was closed.
    /// </summary>
    private bool CloseFile()
    {
        if (ChangeTracking.Manager.HasSubjectChanged || StructuredContextContainer.HasChanged)
        {
            var answer = AskToSave();
            if (answer == PopupCloseStates.Cancel)
            {
                return false;
            }

            if (answer == PopupCloseStates.Yes)
            {
                OnFileSaveExecute(null);
                // Still changed: the save was refused or failed, so the project stays open.
                if (ChangeTracking.Manager.HasSubjectChanged)
                {
                    return false;
                }
            }
        }

        var filePath = FileProperties.ActivTiaFilePath;
        if (IsCloudFile(filePath))
        {
            ServerFileService.CloseSolution();
        }

        FileProperties.ActivTiaFilePath = string.Empty;
        SolutionGraph.Clear();
        SolutionGraphAppComponent.Init();
        SetStructuredContextContainer(new StructuredContextContainer());
        Messenger.Publish(new FileCloseTechMessage(this) { File = filePath });
        // The business states end in the closed state; the application waits for input.
        var closed = new SolutionClosedMessage(this);
        ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>().Process(closed);
        Messenger.Publish(closed);
        return !IsFileOpened();
    }

    /// <summary>
    /// The new solution, with a project of its name when <paramref name="inclusiveNewProject" /> is set; as one undo
    /// step when <paramref name="inTransaction" /> is set, else as the project's unchanged start.
    /// </summary>
    private void CreateSolution(string name, bool inclusiveNewProject, bool inTransaction)
    {
        if (inTransaction)
        {
            SolutionGraphAppComponent.OpenTransaction("SGA.SolutionCreate");
        }

        var solution = SolutionGraph.CreateSolution(name);
        if (inclusiveNewProject)
        {
            SolutionGraph.CreateProject(solution, name);
        }

        var created = new SolutionCreatedMessage(this, solution);
        if (inTransaction)
        {
            // The context names the undo step.
            SolutionGraphAppComponent.CloseTransaction(new TransactionContext("SGA.SolutionCreate", created, null));
        }
        else
        {
            SolutionGraphAppComponent.Init();
        }

        // The navigation listens to the created identifiables as such.
        Messenger.Publish<IdentifiableMessage>(created);
        EnterSolution(created);
    }

    /// <summary>
    /// The rules run over the solution; then the business states pass the created solution on to waiting for input,
    /// where the file commands select its project.
    /// </summary>
    private void EnterSolution(SolutionCreatedMessage created)
    {
        SolutionGraphAppComponent.ResetToClearedBusinessState();
        var business = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        business.Process(created);
        business.Process();
    }

    /// <summary>
    /// A graph that another sender opened (an import) becomes the program's solution too.
    /// </summary>
    private void OnFileOpen(FileOpenTechMessage message)
    {
        if (message.SolutionGraph != null && !ReferenceEquals(message.SolutionGraph, SolutionGraph))
        {
            TakeOpenedGraph(message.SolutionGraph);
        }
    }

    /// <summary>
    /// The program's solution graph takes the opened graph's content; undo starts afresh.
    /// </summary>
    private void TakeOpenedGraph(ISolutionGraph graph)
    {
        SolutionGraph.Update(graph);
        SolutionGraphAppComponent.Init();
        EnterSolution(new SolutionCreatedMessage(this, SolutionGraph.GetSolution()));
    }

    private static bool IsCloudFile(string filePath) =>
        string.Equals(Path.GetExtension(filePath), CloudExtension, StringComparison.OrdinalIgnoreCase);

    private void OnSaved(string filePath)
    {
        ChangeTracking.Manager.HasSubjectChanged = false;
        StructuredContextContainer.HasChanged = false;
        Messenger.Publish(new FileSaveTechMessage(this) { File = filePath });
    }

    /// <summary>
    /// Writes the graph, with the program's structured contexts when it is the solution, to <paramref name="filePath" />;
    /// a cloud project is then uploaded. False (the user has been told) when that fails.
    /// </summary>
    private bool SaveFile(string filePath, ISolutionGraph graph)
    {
        try
        {
            var root = Serialize(graph);
            root.Save(filePath);

            if (IsCloudFile(filePath))
            {
                using var content = new MemoryStream();
                root.Save(content);
                content.Position = 0;
                var solution = graph.GetSolution();
                using var serverFile = new ServerFile(solution?.Id) { Name = solution?.Name, Content = content };
                if (!ServerFileService.Save(serverFile).Any())
                {
                    ShowMessage(TextIds.File.SaveInCloudTitle, TextIds.File.SaveInCloudText, PopupIcon.Error);
                    return false;
                }
            }

            return true;
        }
        catch (Exception e)
        {
            GLog.Error(this, new AppComponentException($"Could not save the project file '{filePath}'.", e));
            ShowMessage(e is MaxUploadSizeExceededException ? TextIds.File.MaxUploadSizeExceeded : TextIds.File.CanNotSave, PopupIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// The .tia layout of the graph; the solution carries the structured contexts and what the subscribers write.
    /// </summary>
    private XElement Serialize(ISolutionGraph graph)
    {
        var isSolution = ReferenceEquals(graph, SolutionGraph);
        var root = TiaFileSerializerFactory.Construct(graph, isSolution ? StructuredContextContainer : null).Serialize();
        if (isSolution && Subscribers.Any())
        {
            // Each subscriber's element is kept under its type's name, so that only it reads the element back.
            var key = graph.GetSolution()?.Id;
            root.Add(new XElement(SubscriptionsElement, Subscribers
                .Select(subscriber => new XElement(SubscriptionElement, new XAttribute(SubscriberAttribute, subscriber.GetType().FullName!), subscriber.Serialize(key)))
                .Where(element => element.HasElements)));
        }

        return root;
    }

    /// <summary>
    /// The file's structured contexts become the program's; each subscriber reads back the elements it wrote.
    /// </summary>
    private void TakeStructuredContexts(StructuredContextContainer contexts, XElement root)
    {
        SetStructuredContextContainer(contexts);
        var subscriptions = root.Element(SubscriptionsElement)?.Elements(SubscriptionElement).ToList() ?? [];
        foreach (var subscriber in Subscribers.ToList())
        {
            var own = subscriptions.Where(element => (string)element.Attribute(SubscriberAttribute) == subscriber.GetType().FullName);
            foreach (var element in own.SelectMany(subscription => subscription.Elements()))
            {
                subscriber.Deserialize(out _, element);
            }
        }
    }

    /// <summary>
    /// The project's container goes to the plug-in storage and the project navigation, which read and write it.
    /// </summary>
    private void SetStructuredContextContainer(StructuredContextContainer container)
    {
        _structuredContextContainer = container ?? new StructuredContextContainer();
        ServiceLocator.Current.GetInstance<IPluginStructuredContextContainer>().SetContainer(_structuredContextContainer);
        ServiceLocator.Current.GetInstance<IProjectNavigationStructuredContextContainer>().SetContainer(_structuredContextContainer);
    }

    /// <summary>
    /// Puts the graph in line with this program's version (device types, old layouts); returns the first message the
    /// repair has for the user.
    /// </summary>
    private PopupToShow Repair(ISolutionGraph graph, string fileVersion, string programVersion)
    {
        var locator = ServiceLocator.Current;
        var productService = locator.GetInstance<IProductService>();
        new UnknownDeviceTypeConverter(productService, locator.GetInstance<IEditionsService>()).Convert(graph);

        // Without a file version there is nothing to compare against.
        if (string.IsNullOrEmpty(fileVersion))
        {
            return null;
        }

        var repairer = new TiaFileSolutionGraphRepairer(graph, productService, locator.GetInstance<IIpcService>(), TextProvider,
            locator.GetInstance<ILocaleAppComponent>(), locator.GetInstance<ISolutionGraphRepairService>(), locator.GetInstance<IGroupService>(),
            locator.GetInstance<IPluginRepository>(), locator.GetInstance<IDeviceFactoryService>());
        var result = repairer.InvestigateSolutionGraph(fileVersion, programVersion, true);
        return result.PopupsToShow.FirstOrDefault();
    }

    /// <summary>
    /// False when the user cancelled the converter.
    /// </summary>
    private bool ConvertMlfbsOf(ISolutionGraph graph)
    {
        var aborted = false;
        var productService = ServiceLocator.Current.GetInstance<IProductService>();
        Action<ConvertMlfbsResultTechMessage> onResult = message =>
        {
            if (message.IsConverterAbort)
            {
                aborted = true;
                return;
            }

            MlfbHelper.ReplaceMlfbs(message.Graph, message.InvalidMlfbsRelations, productService);
            UserSelectionPersistenceHelper.ReplaceAllMlfbsInUserSelectionConfigurations(message.Graph, message.InvalidMlfbsRelations);
        };

        // The converter answers while the dialog state is processed.
        Messenger.Subscribe(onResult);
        try
        {
            var currentState = StateMachineClientApplication.GetCurrentState();
            var backgroundModule = (currentState as ApplicationWaitingForInputState)?.BackgroundAppModule
                                   ?? (currentState as ApplicationModuleSelectedState)?.AppModule;
            var view = currentState switch
            {
                ApplicationWaitingForInputState waiting => waiting.View,
                ModuleInPortalSelectedState => "Portal",
                _ => "Project"
            };
            StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "MlfbConverter", backgroundModule, view)
            {
                AdditionalInformation = new Dictionary<string, object> { ["Graph"] = graph, ["HideCancelInformation"] = true }
            });
        }
        finally
        {
            Messenger.Unsubscribe(onResult);
        }

        return !aborted;
    }

    /// <summary>
    /// Writes the mail's attachments (those of the mail info and a stream or a file given as additional information) to a
    /// new folder under the temporary path; returns their paths.
    /// </summary>
    private static IList<string> WriteAttachments(MailContexts mailContext, object additionalInformations, SendMailInfo sendMailInfo)
    {
        var attachments = new Dictionary<string, Stream>(sendMailInfo.Attachments);
        if (additionalInformations is Stream stream)
        {
            attachments[$"{mailContext}.{sendMailInfo.AttachmentType.ToString().ToLowerInvariant()}"] = stream;
        }

        var file = additionalInformations as string;
        var files = new List<string>();
        if (attachments.Count == 0 && !File.Exists(file))
        {
            return files;
        }

        var folder = Directory.CreateTempSubdirectory("mail").FullName;
        foreach (var (name, content) in attachments)
        {
            var path = Path.Combine(folder, Path.GetFileName(name));
            if (content.CanSeek)
            {
                content.Position = 0;
            }

            using (var target = File.Create(path))
            {
                content.CopyTo(target);
            }

            files.Add(path);
        }

        if (File.Exists(file))
        {
            var path = Path.Combine(folder, Path.GetFileName(file));
            File.Copy(file, path, true);
            files.Add(path);
        }

        return files;
    }

    private void OnApplicationLoaded(ApplicationLoadedState state)
    {
        StateMachineClientApplication.Unsubscribe<ApplicationLoadedState>(OnApplicationLoaded);
        if (File.Exists(_startProjectPath))
        {
            new FileOpenCommand(_user.PopupService) { FilePath = _startProjectPath }.Execute(null);
        }
    }

    #endregion

    #region User interaction

    /// <summary>
    /// The file the user chooses, or null.
    /// </summary>
    private string AskForSaveFilePath()
    {
        var lastFile = AppSettings.GetRecentProjects(TiaExtension).FirstOrDefault()?.Path;
        var directory = string.IsNullOrEmpty(lastFile) ? string.Empty : Path.GetDirectoryName(lastFile);
        return _user?.AskForSaveFilePath(TextProvider.GetText(TextIds.TiaFile), directory, SolutionGraph.GetSolution()?.Name);
    }

    /// <summary>
    /// Yes, No or Cancel; with no one to ask the changes are left unsaved (No).
    /// </summary>
    private PopupCloseStates AskToSave() =>
        _user?.Ask(TextProvider.GetText(TextIds.Application.Name), TextProvider.GetText(TextIds.File.ShouldSave)) ?? PopupCloseStates.No;

    private void ShowMessage(string textId, PopupIcon icon)
    {
        ShowMessage(TextIds.Application.Name, textId, icon);
    }

    private void ShowMessage(string titleId, string textId, PopupIcon icon)
    {
        _user?.Tell(TextProvider.GetText(titleId), TextProvider.GetText(textId), icon);
    }

    /// <summary>
    /// The shell's dialog and popup services, through which the component asks and tells the user. Kept apart so that
    /// the file jobs themselves need none of their view types.
    /// </summary>
    private sealed class User(IDialogService dialogService, IPopupService popupService)
    {
        public IPopupService PopupService => popupService;

        public string AskForSaveFilePath(string format, string directory, string fileName)
        {
            var dialog = dialogService?.CreateSaveFileDialog(TiaExtension, format, directory, fileName);
            return dialog?.ShowDialog() == Forms.DialogResult.OK ? dialog.FileName : null;
        }

        public PopupCloseStates Ask(string title, string text) =>
            popupService?.ShowMessage(title, text, PopupButtons.YesNoCancel, PopupIcon.Question)?.ResultState ?? PopupCloseStates.No;

        public void Tell(string title, string text, PopupIcon icon)
        {
            popupService?.ShowMessage(title, text, PopupButtons.Ok, icon);
        }
    }

    #endregion

    #region Services

    private IAppSettings AppSettings => ServiceLocator.Current.GetInstance<IAppSettings>();

    private IChangeTrackingService ChangeTracking => ServiceLocator.Current.GetInstance<IChangeTrackingService>();

    private IMessenger Messenger => ServiceLocator.Current.GetInstance<IMessenger>();

    private IServerFileService ServerFileService => ServiceLocator.Current.GetInstance<IServerFileService>();

    private ISolutionGraph SolutionGraph => ServiceLocator.Current.GetInstance<ISolutionGraph>();

    private IStateMachineClientApplication StateMachineClientApplication => ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();

    private ISolutionGraphAppComponent SolutionGraphAppComponent => ServiceLocator.Current.GetInstance<ISolutionGraphAppComponent>();

    private ITextAppComponent TextProvider => ServiceLocator.Current.GetInstance<ITextAppComponent>();

    private ITiaFileSerializerFactory TiaFileSerializerFactory => ServiceLocator.Current.GetInstance<ITiaFileSerializerFactory>();

    #endregion
}
