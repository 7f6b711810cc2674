/*
 * Exports and imports hardware configuration files on the desktop, using file dialogs and message
 * boxes. Export finds the device and network for an item, asks for a save path, runs the core
 * export and writes each returned file to disk. Import reads a chosen file, checks its version
 * markers (asking the user to confirm when needed), parses the lines into devices and starts a
 * two-stage dialog flow. The stages share _importDevices: the MlfbConverter dialog reports back
 * through a subscribed message, and that handler unsubscribes itself, replaces invalid MLFBs and
 * opens the accessory import dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Logging;
using Cyravex.Shared;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.SelectionTool.Platform;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Microsoft.AspNetCore.Http;

namespace Cyravex.SelectionTool.Program.Solution;

internal class HwConfigDesktop : HwConfigBase
{
    /// <summary>
    /// Devices from the last import. They are set before the converter dialog opens and read when
    /// its result message arrives, so the two handlers must run in that order.
    /// </summary>
    private IEnumerable<HwConfigImportDevice> _importDevices;

    public override HwConfigExportResult Export(Identifiable identifiable)
    {
        // Placeholder with a null device and network. It is replaced when GetDeviceAndNetwork
        // succeeds; if that call throws, the catch returns before the placeholder is used.
        HwConfigDeviceAndNetwork deviceAndNetwork = new HwConfigDeviceAndNetwork(null, null);

        try
        {
            deviceAndNetwork = HwConfigCore.GetDeviceAndNetwork(identifiable);
        }
        catch (HwConfigCannotExportException ex)
        {
            DisplayError(ex.Message, ex.Title);

            return new HwConfigExportResult(false, new List<HwConfigExportedFile>(), null);
        }

        // A null name means the dialog was cancelled or DialogService is null, because of the
        // null-conditional call. Export then ends with an unsuccessful result and no files.
        var fileName = GetFileName(DialogType.Save, SolutionGraph.GetSolution().Name, ExportHelper.GetExportFilePath(AppComponent));

        if (fileName == null)
        {
            return new HwConfigExportResult(false, new List<HwConfigExportedFile>(), null);
        }

        var exportResult = HwConfigCore.ExecuteExport(fileName, deviceAndNetwork.Device, deviceAndNetwork.Network);

        if (exportResult.Success)
        {
            // Files are written only after a successful export, and each file's Name is used
            // directly as its path.
            SaveFilesOnDisk(exportResult.ExportedFiles);
        }
        else
        {
            DisplayError(exportResult.Error.Message, exportResult.Error.Title);
        }

        return exportResult;
    }

    public override HwConfigImportResult Import(IFormFile file, Dictionary<string, string> invalidMlfbsWithSubstitutes)
    {
        // An empty list covers both a cancelled dialog and a declined version prompt, so either
        // one ends the import with an empty result.
        var importLines = GetConfigFileLines();

        if (!importLines.Any())
        {
            return new HwConfigImportResult(null, null);
        }

        var importDeviceTypes = GetImportDeviceTypesForDesktopVersion(importLines);

        if (importDeviceTypes.Any())
        {
            OnHwConfigDesktopImportExecute(importDeviceTypes);
        }

        // The graph here only signals that devices were found. It is a new SolutionGraph, not the
        // graph built in OnHwConfigDesktopImportExecute.
        return new HwConfigImportResult(importDeviceTypes.Any() ? new SolutionGraph() : null, null);
    }

    private void SaveFilesOnDisk(List<HwConfigExportedFile> exportedFiles)
    {
        foreach (var file in exportedFiles)
        {
            File.WriteAllText(file.Name, file.File);
        }
    }

    private void DisplayError(string message, string title)
    {
        DialogService.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    internal IEnumerable<HwConfigImportDevice> GetImportDeviceTypesForDesktopVersion(IList<string> configFileLines)
    {
        var importDevices = new List<HwConfigImportDevice>();

        try
        {
            // Any parse exception is shown as a generic error and logged. The empty list is then
            // returned, so the caller skips the dialog flow.
            importDevices = HwConfigParse.Parse(configFileLines, ProductService).ToList();
        }
        catch (Exception e)
        {
            DialogService.ShowMessageBox(null, TextAppComponent.GetText("HwConfig.Error.Text"), TextAppComponent.GetText("HwConfig.Error.Title"), MessageBoxButton.OK, MessageBoxImage.Error);
            GLog.Error(this, e);
        }

        return importDevices;
    }

    internal IList<string> GetConfigFileLines()
    {
        var filePath = GetFileName(DialogType.Open, HwConfigCore.GetHwConfigFileName(), null);

        if (string.IsNullOrEmpty(filePath))
        {
            return new List<string>();
        }

        var filePathToLoad = filePath;
        // A null result from ReadFile becomes a FileNotFoundException, which is not caught here
        // and propagates out of Import.
        var fileLines = HwConfigParseService.ReadFile(filePathToLoad, LocaleAppComponent.CurrentCulture) ?? throw new FileNotFoundException("The file could not be loaded.", filePathToLoad);
        var stepVersion = HwConfigParseService.ExtractStepVersion(fileLines);
        var tstVersion = HwConfigParseService.ExtractTstVersion(fileLines);

        // The file is accepted without a prompt when its step version is at most 5.7 or its tst
        // version is above 2024.3. For example, step 5.5 passes, while step 5.8 with no tst
        // version goes on to the confirmation box.
        if ((stepVersion != null && stepVersion <= 5.7M) || (tstVersion != null && tstVersion > 2024.3M))
        {
            return fileLines;
        }

        var func = DialogService.ShowMessageBox(
            TextAppComponent.GetText("HwConfig.Import.VersionInfo.Text"), TextAppComponent.GetText("HwConfig.Import.VersionInfo.Title"),
            MessageBoxButton.OKCancel, MessageBoxImage.Information);

        // Only Cancel discards the lines, and the empty list that follows ends the import.
        if (func != MessageBoxResult.Cancel)
        {
            return fileLines;
        }

        IList<string> lines = new List<string>();
        return lines;
    }

    private string GetFileName(DialogType dialogType, string fileName, string path)
    {
        return DialogService?.AskForFileName("cfg", path, fileName, "HW Konfig", dialogType);
    }

    private void OnHwConfigDesktopImportExecute(IEnumerable<HwConfigImportDevice> importDevices)
    {
        // The subscription is made before the dialog message is processed, so the converter's
        // result is caught.
        Messenger.Subscribe<ConvertMlfbsResultTechMessage>(OnConvertMlfbsResultTechMessage);
        _importDevices = importDevices;

        // This graph goes to the converter dialog as AdditionalInformation, and both out results
        // are discarded.
        var solutionGraph = HwConfigImportService.Import(null, importDevices, HwConfigImportHelper.GetImportPropertyData(importDevices, ProductService), LocaleAppComponent.CurrentCulture, out _, out _);
        var dialogModuleState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;
        
        if (importDevices != null)
        {
            StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "MlfbConverter", dialogModuleState?.AppModule, "Project", new Project(""), null) { AdditionalInformation = solutionGraph});
        }
    }

    private void OnConvertMlfbsResultTechMessage(ConvertMlfbsResultTechMessage message)
    {
        // The cancel handler is subscribed before the abort check, so it stays registered even
        // when the converter is aborted and the accessory dialog never opens.
        Messenger.Subscribe<HwConfigAccessoryImportCancelMessage>(HwConfigCore.OnCancelMessage);
        Messenger.Unsubscribe<ConvertMlfbsResultTechMessage>(OnConvertMlfbsResultTechMessage);

        if (message.IsConverterAbort)
        {
            return;
        }
        
        // Invalid MLFBs in the stored devices are replaced using the converter's relations before
        // the accessory import dialog receives the devices.
        HwConfigImportHelper.ReplaceMlbs(_importDevices, message.InvalidMlfbsRelations);

        Messenger.Subscribe<HwConfigAccessoryImportResultTechMessage>(HwConfigCore.OnAccessoryImportResult);
        var dialogModuleState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;
        if (_importDevices != null)
        {
            StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "HwConfigAccessoryImport", dialogModuleState?.AppModule, "Project", new Project(""), null) { AdditionalInformation = _importDevices });
        }
    }
}
