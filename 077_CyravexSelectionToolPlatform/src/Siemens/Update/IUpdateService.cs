// Missing from the first commit: the interface of UpdateService and DummyUpdateService (members as they and their callers have them).
using System;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Platform.Siemens.Update;

public interface IUpdateService
{
    bool HasUpdate { get; }

    UpdateInformation UpdateInfo { get; }

    Task<UpdateInformation> CheckUpdateAsync();

    void DeleteDownloadedFiles();

    Task DownloadUpdateAsync();

    Task<AppHistory> GetHistory(string appName);

    void TryStartUpdaterAndExit(params string[] restartArguments);

    event UpdateProgressEventHandler UpdateProgress;

    event Func<bool> ConfirmUpdateExecution;
}
