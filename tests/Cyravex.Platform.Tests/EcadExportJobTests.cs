/*
 * Runs the ECAD export service against LocalCloud. The Answer handler hands out a fixed task id,
 * accepts every POST and serves fixed bytes as the converted result. Export tasks move through
 * their states on their own, so the tests poll the task with WaitForAsync instead of asserting
 * right after CreateExportTask. One test follows a good upload through download and file write.
 * The other fails the upload and waits for the quota to be decreased.
 */
using System.Text;
using System.Text.Json;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.CloudNotification;
using Cyravex.SelectionTool.Platform.TstEcadExport.Core;
using Cyravex.Text;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// ECAD export: the project goes to the cloud as an export task, and the converted result comes back into a file.
/// </summary>
public class EcadExportJobTests
{
    /// <summary>
    /// A fixed id lets the handler match the task's URLs and lets the assertions name them.
    /// </summary>
    private static readonly Guid TaskId = Guid.Parse("0f8c2b9e-5d7a-4c11-9a3e-6b2d4e8f1a70");
    /// <summary>
    /// These bytes are served as the converted result. The first test expects the written file to
    /// equal them byte for byte.
    /// </summary>
    private static readonly byte[] Converted = Encoding.UTF8.GetBytes("converted ECAD project");

    [Fact]
    public async Task AProjectIsExportedAndItsResultWrittenToAFile()
    {
        using var cloud = new LocalCloud(Answer);
        var (service, communication) = CreateService(cloud);
        // Answer returns 200 for GET /quadato/api, the path that CreateService writes into the
        // configuration.
        Assert.True(await service.IsAvailableInCurrentLocation());
        var tiaFile = Encoding.UTF8.GetBytes("<graph Type=\"Solution\" />");

        // The task comes back while its work continues in the background. The test waits until it
        // reaches Converting before it inspects the requests.
        var task = await service.CreateExportTask("Line 1", true, tiaFile, "solution-1");
        await WaitForStateAsync(task!, QuadatoExportState.Converting);

        Assert.Equal(TaskId, task!.Id);
        Assert.False(service.IsUploading());
        // Creating a task must post a quota increase before or alongside the upload.
        Assert.Contains(cloud.Requests, r => r.Method == "POST" && r.Path == "/api/quadato-export/updateContingent/Increase");
        var upload = JsonDocument.Parse(cloud.Requests.Single(r => r.Method == "POST" && r.Path == $"/api/quadato-export/{TaskId}").Text).RootElement;
        Assert.Equal("Line 1", upload.GetProperty("projectName").GetString());
        // The TIA file is sent base64-encoded in tiaFileContent. Decoding it must give back the
        // original bytes.
        Assert.Equal(tiaFile, Convert.FromBase64String(upload.GetProperty("tiaFileContent").GetString()!));
        Assert.True(upload.GetProperty("hasAcceptedDisclaimer").GetBoolean());

        // ResolveDownloadUrl gives the task URL, which Answer serves with application/zip and the
        // Converted bytes.
        var (_, data) = await communication.DownloadFile(service.ResolveDownloadUrl(task.Id));
        // A fresh file name per run; the finally block removes the file even when the comparison
        // fails.
        var target = Path.Combine(Path.GetTempPath(), $"ecad-{Guid.NewGuid():N}.zip");
        try
        {
            await communication.WriteToFile(data, target);
            Assert.Equal(Converted, await System.IO.File.ReadAllBytesAsync(target));
        }
        finally
        {
            System.IO.File.Delete(target);
        }
    }

    [Fact]
    public async Task AnUploadThatTheCloudRefusesFailsTheTaskAndGivesTheQuotaBack()
    {
        // Only the upload POST is refused. Every other request, including the quota calls, falls
        // through to Answer.
        using var cloud = new LocalCloud(request => request.Method == "POST" && request.Path == $"/api/quadato-export/{TaskId}"
            ? (500, null, null)
            : Answer(request));
        var (service, _) = CreateService(cloud);

        var task = await service.CreateExportTask("Line 1", true, [1, 2, 3], "solution-1");
        await WaitForStateAsync(task!, QuadatoExportState.Failed);

        // The Decrease call may arrive after the state has already turned to Failed, so it is
        // polled too.
        await WaitForAsync(() => cloud.Requests.Any(r => r.Path == "/api/quadato-export/updateContingent/Decrease"));
    }

    /// <summary>
    /// The arms are tried in order. The POST arm catches every POST path, including the quota
    /// updates and the upload. The task download needs a when guard because TaskId is not a
    /// constant pattern.
    /// </summary>
    private static (int, string, byte[]) Answer(LocalCloud.Request request) => (request.Method, request.Path) switch
    {
        ("GET", "/api/quadato-export/id") => LocalCloud.Json(TaskId),
        ("GET", "/quadato/api") => (200, null, null),
        ("POST", _) => (200, null, null),
        ("GET", var path) when path == $"/api/quadato-export/{TaskId}" => (200, "application/zip", Converted),
        _ => (404, null, null),
    };

    /// <summary>
    /// Both services share one commercial mock that reports a signed-in user. The export domain and
    /// path are written into cloud.Configuration before QuadatoExportConnectionService is built, so
    /// the export API resolves to the listener.
    /// </summary>
    private static (TstEcadExportService, TstEcadExportCloudCommunicationService) CreateService(LocalCloud cloud)
    {
        var commercial = new Mock<ICommercialService>();
        commercial.Setup(c => c.IsSignedInToMall()).Returns(true);
        cloud.Configuration.Values["QuadatoExportApiProductionDomain"] = cloud.BaseUrl;
        cloud.Configuration.Values["QuadatoExportApiProductionPath"] = "quadato/api";
        var communication = new TstEcadExportCloudCommunicationService(cloud.HttpService, commercial.Object, Mock.Of<ICloudNotificationService>(),
            new QuadatoExportConnectionService(cloud.Configuration), cloud.UrlService);
        var service = new TstEcadExportService(commercial.Object, Mock.Of<ITextProvider<string>>(), Mock.Of<IGroupService>(), Mock.Of<IProductService>(),
            communication, Mock.Of<IStatisticsService>(), cloud.UrlService);
        return (service, communication);
    }

    private static Task WaitForStateAsync(IQuadatoExportTask task, QuadatoExportState state) => WaitForAsync(() => task.State == state);

    /// <summary>
    /// Polls up to 200 times at 25 ms, about 5 seconds in all. It then asserts the condition once
    /// more, so a timeout fails the test instead of passing silently.
    /// </summary>
    private static async Task WaitForAsync(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++)
        {
            await Task.Delay(25);
        }

        Assert.True(condition());
    }
}
