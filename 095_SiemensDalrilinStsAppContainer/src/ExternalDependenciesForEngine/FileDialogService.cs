/*
 * Implements the engine's file-dialog interface for the container. Neither method returns a path,
 * because each one throws NotImplementedException when called.
 */
using Sts.Engine;
using System;

namespace Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine;

internal class FileDialogService : IFileDialogService
{
    public string GetOpenFilePath(string folderPath, string filter)
    {
        throw new NotImplementedException();
    }

    public string GetSaveFilePath(string folderPath, string filter, string suggestedFileName)
    {
        throw new NotImplementedException();
    }
}
