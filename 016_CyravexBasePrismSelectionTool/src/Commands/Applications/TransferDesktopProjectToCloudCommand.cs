/*
 * Uploads the current desktop project to a web page. ExecuteAsync saves the project as a temporary
 * .tia file and reads it back as text. It then hands SendHtml an upload form plus a script that
 * places that text into the form's file input as "Project.tia". One temp path is kept in
 * _tiaFilePath; it is replaced on each run and deleted again on Dispose.
 */
using System.IO;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications;

public sealed class TransferDesktopProjectToCloudCommand : TransferDesktopToCloudBaseCommand
{
    protected override string EditionName => "DesktopToCloud_FileUpload";

    private string _tiaFilePath = string.Empty;
    private bool _disposed;

    public override void Execute(object parameter)
    {
        // Only a string device id starts an upload; any other parameter is ignored.
        if (parameter is not string selectedDeviceId)
            return;

        // The upload runs on a thread pool task, and Execute returns without waiting for it.
        Task.Run(async () => await ExecuteAsync(selectedDeviceId));
    }

    protected override void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls delete the temp folder and dispose the base only
        // once.
        if (_disposed)
            return;

        FileExportHelper.DeleteTempFolderPath(_tiaFilePath);

        base.Dispose(disposing);

        _disposed = true;
    }

    private async Task ExecuteAsync(string selectedDeviceId)
    {
        // Removes the previous run's temp folder before a new path is created, so at most one temp
        // path is tracked at a time.
        if(!string.IsNullOrWhiteSpace(_tiaFilePath))
            FileExportHelper.DeleteTempFolderPath(_tiaFilePath);
            
        _tiaFilePath = FileExportHelper.CreateTempFilePath(selectedDeviceId, "tia");
        // A failed save stops the upload with TiaFileSerializerException before anything is read.
        if (!CommandContext.OnFileSaveAsExecute(_tiaFilePath, true))
            throw new TiaFileSerializerException();

        var fileText = await File.ReadAllTextAsync(_tiaFilePath);
        var htmlFormInputElements = CreateFormInputElements(selectedDeviceId);
        var htmlScript = CreateAdditionalScriptLogic(fileText);
        await SendHtml(htmlFormInputElements, htmlScript);
    }

    private static string CreateFormInputElements(string deviceId)
    {
        return  $$$"""
                   <input id="initialRedirectDeviceId" name="initialRedirectDeviceId" value="{{{deviceId}}}" />
                   <input type="file" name="file" id="file">
                   """;
    }

    /// <summary>
    /// CreateAdditionalScriptLogic applies these in order. Backslashes are doubled first so that
    /// the backslashes added for quotes are not doubled again; for example, a"b becomes a\"b. Line
    /// breaks and tabs are dropped so the text fits inside one single-quoted JavaScript string
    /// literal.
    /// </summary>
    private readonly static (string old, string fixer)[] ReplacementChars = 
    [
        ("\\", "\\\\"),
        ("\r", string.Empty),
        ("\n", string.Empty),
        ("\t", string.Empty),
        ("\"", "\\\""),
        ("'", @"\'"),
    ];
    
    private static string CreateAdditionalScriptLogic(string fileContent)
    {
        foreach (var replacement in ReplacementChars)
        {
            var (stringToReplace, replacementString) = replacement;
            fileContent = fileContent.Replace(stringToReplace, replacementString);
        }

        const string insertFileContentPlace = "((fileContent))";
        const string scriptPartOne = 
            $"var fileInput = document.getElementById('file');\r\nvar file = new File(['{insertFileContentPlace}'], 'Project.tia', {{ type: 'text/plain' }});\r\n";
            
        const string scriptPartTwo = 
            $"var dataTransfer = new DataTransfer();\r\ndataTransfer.items.add(file);\r\nfileInput.files = dataTransfer.files;";
        
        // The placeholder is replaced only after both script parts are joined, so the escaped
        // content lands inside the File constructor call.
        return 
            $"{scriptPartOne}{scriptPartTwo}".Replace(insertFileContentPlace, fileContent);
    }
}
