/*
 * Declares named user storage that saves and loads data as streams and creates a backup by name.
 */
using System.IO;

namespace Cyravex.Base.SelectionTool.Services;

public interface IUserStorageService
{
    void CreateBackup(string name);
    Stream Load(string name);
    void Save(string name, Stream data);
}
