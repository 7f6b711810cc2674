/*
 * Keeps one autosave snapshot of the open solution as a .tia file in the AutoSave folder under the
 * app-data path, named by a GUID drawn once per service instance. Rule-violation events drive the
 * saving: after Start, any batch without an "Error" violation triggers a save, at most once per 30
 * seconds. A user save or closing the file deletes the snapshot. GetAutoSaveDocuments lists the
 * other .tia files in the folder, that is, those not owned by this instance.
 * AutoSaveDocumentsChanged fires after every save and every removal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class AutoSaveService : IAutoSaveService
{
    private const string AutoSaveDirectory = "AutoSave";
    /// <summary>
    /// Minimum gap between save attempts, checked against _lastSaveTime in
    /// RuleConstraintViolationsRaised.
    /// </summary>
    private const int WaitTimeInMs = 30000;

    private readonly string _guid;
    private readonly IPersistenceProvider _persistenceProvider;
    private readonly ISolutionGraph _solutionGraph;
    private bool _isActive;
    /// <summary>
    /// Starts at DateTime's default value, so the first eligible violation event after Start saves
    /// at once.
    /// </summary>
    private DateTime _lastSaveTime;

    public AutoSaveService(IViolationReceiver violationReceiver, IMessenger messenger,
        ISolutionGraph solutionGraph, IPersistenceProvider persistenceProvider, IAppDataPathHelper appDataPathHelper)
    {
        _persistenceProvider = persistenceProvider;
        _solutionGraph = solutionGraph;
        AutoSaveDirectoryPath = Path.Combine(appDataPathHelper.AppDataPath, AutoSaveDirectory);

        messenger.Subscribe<FileSaveTechMessage>(OnFileSave);
        messenger.Subscribe<FileCloseTechMessage>(OnFileClose);
        violationReceiver.RuleConstraintViolationsRaised += RuleConstraintViolationsRaised;
        // The GUID stays fixed for the instance's lifetime, so every save and every delete of this
        // instance targets the same path.
        _guid = Guid.NewGuid().ToString();
    }

    private string AutoSaveDirectoryPath { get; }

    private void DeleteAutoSaveFile()
    {
        var autoSaveFilePath = GetCurrentFilePath();
        if (string.IsNullOrEmpty(autoSaveFilePath))
        {
            return;
        }

        RemoveAutoSaveDocument(autoSaveFilePath);
    }

    public IEnumerable<string> GetAutoSaveDocuments()
    {
        if (string.IsNullOrEmpty(AutoSaveDirectoryPath) || !Directory.Exists(AutoSaveDirectoryPath))
        {
            return new List<string>();
        }
        var autoSaveDocuments = Directory.EnumerateFiles(AutoSaveDirectoryPath, "*.tia", System.IO.SearchOption.TopDirectoryOnly);
        var currentFile = GetCurrentFilePath();

        // Excludes this instance's own snapshot. The Where is lazy, so the directory is read only
        // when the caller enumerates the result.
        return autoSaveDocuments.Where(file => file != currentFile);
    }

    private string GetCurrentFilePath()
    {
        return string.IsNullOrEmpty(AutoSaveDirectoryPath)
            ? null
            : Path.Combine(AutoSaveDirectoryPath, string.Concat(_guid, ".tia"));
    }

    private void OnFileClose(FileCloseTechMessage fileCloseTechMessage)
    {
        DeleteAutoSaveFile();
    }

    private void OnFileSave(FileSaveTechMessage fileSaveTechMessage)
    {
        // Only a save not flagged as an autosave deletes the snapshot; an autosave-flagged save
        // leaves it in place.
        if (fileSaveTechMessage.IsAutoSave)
        {
            return;
        }

        DeleteAutoSaveFile();
    }

    public void RemoveAutoSaveDocument(params string[] documents)
    {
        ArgumentNullException.ThrowIfNull(documents);

        // Paths that do not exist are skipped, so stale or repeated entries raise no exception.
        // The event below fires even when nothing was deleted.
        foreach (var file in documents.Where(File.Exists))
        {
            File.Delete(file);
        }

        AutoSaveDocumentsChanged?.Invoke();
    }

    private void RuleConstraintViolationsRaised(IEnumerable<RuleConstraintViolation> violations)
    {
        // An "Error" violation cancels this round. The check comes before the throttle, so rounds
        // with errors do not reset the 30-second timer.
        if (violations.Any(x => x.RuleType == "Error"))
        {
            return;
        }

        if (!_isActive)
        {
            return;
        }

        var now = DateTime.Now;
        if ((now - _lastSaveTime).TotalMilliseconds < WaitTimeInMs)
        {
            return;
        }

        try
        {
            Save();
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
        }
        finally
        {
            // Set in finally, so a failed save also waits the full 30 seconds instead of retrying
            // on every violation event.
            _lastSaveTime = now;
        }
    }

    private void Save()
    {
        if (string.IsNullOrEmpty(AutoSaveDirectoryPath))
        {
            GLog.Warning(this, "Autosave-Directory not found");
            return;
        }

        if (!Directory.Exists(AutoSaveDirectoryPath))
        {
            // The folder is recreated on demand, so deleting it between saves does no harm.
            Directory.CreateDirectory(AutoSaveDirectoryPath);
        }

        var path = GetCurrentFilePath();
        // Points the provider at this instance's GUID file before the buffered content is handed
        // over below.
        _persistenceProvider.SetOutputMedium(path);

        using var fileSaveBufferStream = new MemoryStream();
        var command = new FileSaveCommand
        {
            SolutionStream = fileSaveBufferStream,
            GraphToSave = _solutionGraph
        };

        // Writes the graph into the buffer. The command takes its stream and graph from the
        // properties set above, so the parameter is null.
        command.Execute(null);

        // We need to avoid closing of the path-stream and hence reading the contents of the path after the path stream was closed.
        // Hence, the content for storage is saved into a memory stream and transferred in a single step
        _persistenceProvider.Save(fileSaveBufferStream);

        // Reached only when no exception was thrown; a failure skips the event, and the caller
        // logs the exception.
        AutoSaveDocumentsChanged?.Invoke();
    }

    public void Start()
    {
        // Until Start is called, violation events never trigger a save. Stop restores that state
        // and leaves existing files untouched.
        _isActive = true;
    }

    public void Stop()
    {
        _isActive = false;
    }

    public event Action AutoSaveDocumentsChanged;
}
