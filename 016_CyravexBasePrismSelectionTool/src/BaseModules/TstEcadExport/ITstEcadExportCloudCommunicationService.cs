/*
 * Asynchronous cloud side of the export: it fetches tasks, downloads and writes files, issues ids,
 * reads and changes the quota, checks availability at the current location and uploads a task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface ITstEcadExportCloudCommunicationService
    {
        Task<IList<IQuadatoExportTask>> GetExportTasks();
        /// <summary>
        /// The result pairs a string with the downloaded bytes.
        /// </summary>
        Task<Tuple<string, byte[]>> DownloadFile(string url);
        Task WriteToFile(byte[] content, string destinationPath);
        Task<Guid> GetNewGuid();
        /// <summary>
        /// The ContingentNumberChangingMode argument sets the direction of the change; the bool
        /// reports the outcome.
        /// </summary>
        Task<bool> UpdateContingent(ContingentNumberChangingMode changingMode);
        Task<IContingentInfo> GetContingentInfo();
        Task<bool> IsExportAvailableInCurrentLocationAsync();

        event EventHandler<UpdateTaskStateEventArgs> OnUpdateTaskState;

        Task<bool> UploadFileAndCreateTask(IQuadatoExportTask task);
    }
}
