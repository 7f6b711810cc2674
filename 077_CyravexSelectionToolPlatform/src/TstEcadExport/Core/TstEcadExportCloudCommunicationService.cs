/*
 * Checks whether the export backend can be reached and runs the cloud calls for export tasks, file
 * downloads and writes, task uploads, new ids and the quota. Most calls build their address from a
 * relative route through the URL service and send it through the shared HTTP service. Failures are
 * logged and turned into fallback values (false, an empty list, Guid.Empty or null) instead of
 * being thrown, except in the download and file-write helpers. When the mall connection changes
 * and the user is signed in, the service subscribes to task-state pushes and re-raises each push
 * as OnUpdateTaskState.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.CloudNotification;
using Cyravex.SelectionTool.Platform.CloudNotification.Models;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core
{
    public class TstEcadExportCloudCommunicationService : ITstEcadExportCloudCommunicationService
    {
        private readonly ICloudNotificationService _cloudNotificationService;
        private readonly ICommercialService _commercialService;
        private readonly IQuadatoExportConnectionService _quadatoExportConnectionService;
        private readonly IHttpService _httpService;
        private readonly IUrlService _urlService;

        public TstEcadExportCloudCommunicationService(IHttpService httpService, ICommercialService commercialService
            , ICloudNotificationService cloudNotificationService
            , IQuadatoExportConnectionService quadatoExportConnectionService
            , IUrlService urlService)
        {
            _httpService = httpService;
            _commercialService = commercialService;
            _cloudNotificationService = cloudNotificationService;
            _quadatoExportConnectionService = quadatoExportConnectionService;
            _urlService = urlService;
            // The push subscription is made only from this handler, so OnUpdateTaskState fires
            // only after a mall connection change has happened while signed in.
            _commercialService.MallConnectionChanged += InitSignalR;
        }

        public async Task<bool> IsExportAvailableInCurrentLocationAsync()
        {
            var targetUri = _quadatoExportConnectionService.GetQuadatoApiUrl();

            // The status starts as OK and changes only once a response arrives, so if the request
            // throws, the logged status does not come from the server.
            var statusCode = HttpStatusCode.OK;
            string? server = string.Empty;
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var pingResponse = await _httpService.GetAsync(targetUri);
                stopwatch.Stop();

                statusCode = pingResponse.StatusCode;
                server = pingResponse.Headers.Server.FirstOrDefault()?.ToString();

                // Only an exact 200 counts as available. Any other status falls through to the
                // warning log and returns false.
                if (pingResponse.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                GLog.Error(this, $"StatusCode: {statusCode}, Message: {e.Message}");
            }

            // The stopwatch is still running only when GetAsync threw. Stopping it here makes the
            // logged elapsed time cover the failed attempt.
            if (stopwatch.IsRunning)
            {
                stopwatch.Stop();
            }

            GLog.Warning(this, "Route: " + targetUri + ".");
            GLog.Warning(this, $"StatusCode: {statusCode}.");
            GLog.Warning(this, "Response server: " + server + ".");
            GLog.Warning(this, $"Elapsed time: {stopwatch.ElapsedMilliseconds} ms.");
            return false;
        }

        public event EventHandler<UpdateTaskStateEventArgs>? OnUpdateTaskState;

        private void InitSignalR()
        {
            if (!_commercialService.IsSignedInToMall())
            {
                return;
            }

            _cloudNotificationService.Subscribe<QuadatoExportUpdatePush>(NotifyAction);
        }

        /// <summary>
        /// Copies only the state and id of the push into the event args. Listeners match the id
        /// against their own tasks.
        /// </summary>
        private void NotifyAction(QuadatoExportUpdatePush obj)
        {
            OnUpdateTaskState?.Invoke(this, new UpdateTaskStateEventArgs(obj.State, obj.Id));
        }

        public async Task<IList<IQuadatoExportTask>> GetExportTasks()
        {
            var targetUri = _urlService.GetTstCloudUrl("api/quadato-export/");
            try
            {
                var exports = new List<IQuadatoExportTask>();
                // The typed result is copied into a new list so the caller receives the interface
                // list type. Any exception, including a failed request or bad JSON, yields an
                // empty list.
                var result = await _httpService.GetAsync<List<QuadatoExportTask>>(targetUri);
                exports.AddRange(result);
                return exports;
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                return new List<IQuadatoExportTask>();
            }
        }

        public async Task<Tuple<string, byte[]>> DownloadFile(string url)
        {
            var result = await _httpService.DownloadFileAsync(url);
            // A null download result becomes an empty file name and zero bytes, so callers get a
            // tuple rather than null.
            if (result == null)
            {
                return new Tuple<string, byte[]>("", Array.Empty<byte>());
            }

            return new Tuple<string, byte[]>(result.FileName, result.Data);
        }

        public async Task WriteToFile(byte[] content, string destinationPath)
        {
            // File.Create overwrites an existing file at the destination. The stream is disposed
            // after the write, even if the write throws.
            var file = System.IO.File.Create(destinationPath);
            await using (file)
            {
                await file.WriteAsync(content);
            }
        }

        public async Task<bool> UploadFileAndCreateTask(IQuadatoExportTask task)
        {
            var route = $"api/quadato-export/{task.Id}";
            var targetUri = _urlService.GetTstCloudUrl(route);
            try
            {
                // The whole task, including its base64 file content, is serialized as the JSON
                // body and posted to a route that carries the task's own id.
                var content = JsonContent.Create(task);
                using HttpClient httpClient = _httpService.CreateClient(HttpClientName.TstCloud);
                var httpResponseMessage = await httpClient.PostAsync(targetUri, content);
                // Only 200 counts as success, so another 2xx status such as 201 returns false.
                return httpResponseMessage.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                return false;
            }
        }

        public async Task<Guid> GetNewGuid()
        {
            var targetUri = _urlService.GetTstCloudUrl("api/quadato-export/id");
            var newGuid = Guid.Empty;

            try
            {
                // On any failure Guid.Empty is returned. Callers can only tell a failure apart by
                // comparing against Guid.Empty.
                newGuid = await _httpService.GetAsync<Guid>(targetUri);
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
            }

            return newGuid;
        }

        public async Task<bool> UpdateContingent(ContingentNumberChangingMode changingMode)
        {
            // The mode appears twice: as text in the route and as the JSON body.
            var route = $"api/quadato-export/updateContingent/{changingMode}";
            var targetUri = _urlService.GetTstCloudUrl(route);
            try
            {
                var content = JsonContent.Create(changingMode);
                var result = await _httpService.PostAsync(targetUri, content);
                return result.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                return false;
            }
        }

        public async Task<IContingentInfo?> GetContingentInfo()
        {
            var targetUri = _urlService.GetTstCloudUrl("api/quadato-export/contingentInfo");
            ContingentInfo? contingentInfo = null;
            try
            {
                // A custom converter is registered because ContingentInfo is read with these
                // options rather than with default deserialization.
                var options = new System.Text.Json.JsonSerializerOptions();
                options.Converters.Add(new ContingentInfoConverter());
                // A non-success response or a parse failure is logged and ends up as null.
                var response = await _httpService.GetAsync(targetUri);
                response.EnsureSuccessStatusCode();
                contingentInfo = await response.Content
                    .ReadFromJsonAsync<ContingentInfo>(options);
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
            }

            return contingentInfo;
        }
    }
}
