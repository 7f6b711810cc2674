// Missing from the first commit: named data of the user (the library of 016's LibraryService), kept as files in the user's application data folder (267 registers it for IUserStorageService).
using System;
using System.IO;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.Persistent;

/// <summary>
/// The data named N is the file N in the folder of the program (its assembly title) in the user's application data.
/// </summary>
public class UserStorageService : IUserStorageService
{
    private readonly string _directory;

    public UserStorageService(IAppAssemblyService appAssemblyService)
        : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appAssemblyService.AssemblyTitle))
    {
    }

    internal UserStorageService(string directory)
    {
        _directory = directory;
    }

    /// <summary>
    /// Keeps a copy of the data as N.bak (replacing an older one); nothing happens when there is no data N.
    /// </summary>
    public void CreateBackup(string name)
    {
        var path = GetPath(name);
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Copy(path, path + ".bak", overwrite: true);
        }
    }

    /// <summary>
    /// The data in memory; an empty stream when there is none yet.
    /// </summary>
    public Stream Load(string name)
    {
        var path = GetPath(name);
        return System.IO.File.Exists(path) ? new MemoryStream(System.IO.File.ReadAllBytes(path)) : new MemoryStream();
    }

    /// <summary>
    /// Writes the whole stream, from its start, as the data N.
    /// </summary>
    public void Save(string name, Stream data)
    {
        Directory.CreateDirectory(_directory);
        if (data.CanSeek)
        {
            data.Position = 0;
        }

        using var file = new FileStream(GetPath(name), FileMode.Create, FileAccess.Write);
        data.CopyTo(file);
    }

    private string GetPath(string name)
    {
        ArgumentException.ThrowIfNullOrEmpty(name);
        return Path.Combine(_directory, name);
    }
}
