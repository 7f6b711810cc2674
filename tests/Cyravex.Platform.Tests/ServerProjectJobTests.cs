using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Platform.Siemens.ServerProjects;
using Moq;
using Xunit;
using static Cyravex.Business.GlobalConstants;

namespace Cyravex.Platform.Tests;

/// <summary>
/// Cloud projects: a .tia project saved to the cloud's project store (ServerTiaFileService, which 267 registers for
/// IServerFileService) and opened from it again, against the local listener.
/// </summary>
public class ServerProjectJobTests
{
    [Fact]
    public void AProjectIsSavedToTheCloudAndOpenedAgain()
    {
        byte[] stored = null;
        using var cloud = new LocalCloud(request =>
        {
            // The cloud's project store: it keeps the uploaded project and hands it back when it is opened.
            if (request.Path == "/Api/ExternalProjects/SaveProject")
            {
                stored = request.Body;
                return (200, null, []);
            }

            return request.Path == "/Api/ExternalProjects/OpenProject" && stored != null ? (200, "application/octet-stream", stored) : (404, null, null);
        });
        // The stage environment's cloud is the configured dynamic cloud url: here the listener (the service takes its
        // root once, when its type is first used).
        cloud.Configuration.Values["ConnectionCode"] = "SiemensStage";
        cloud.Configuration.Values["MalwareScanApiMaxFileSizeInMB"] = "10";
        var statistics = new Mock<IStatisticsService>();
        var service = CreateService(cloud, statistics.Object);

        using var content = new MemoryStream();
        new TiaFileSerializerFactory().Construct(CloudJobTests.CreateGraph()).Serialize(content);
        content.Position = 0;
        using var saved = new ServerFile("project-1") { Name = "Plant", Content = content };
        Assert.Single(service.Save(saved));

        using var opened = service.Open(new ServerFile("project-1"));

        Assert.Equal("?fileId=project-1", cloud.Requests.Last().Query);
        statistics.Verify(s => s.RecordAsync(StatisticsEventIds.CloudSaveSelection, null, null, null), Times.Once);
        var serializer = new TiaFileSerializerFactory().Construct();
        serializer.Deserialize(XElement.Load(opened.Content));
        Assert.Equal("Plant", serializer.SolutionGraph.GetSolution().Name);
        Assert.Equal("PLC_1", Assert.Single(serializer.SolutionGraph.GetDevices()).Name);
    }

    private static ServerTiaFileService CreateService(LocalCloud cloud, IStatisticsService statistics)
    {
        var commercial = new Mock<ICommercialService>();
        commercial.Setup(c => c.IsSignedInToMall()).Returns(true);
        // The constructor names 283's IPopupService (whose signatures need PresentationFramework, missing on this host):
        // the service is set up as its constructor sets it, without running it (no popup service is handed in, the
        // locator holds no cloud notification service, and its sign-in handlers are not raised here).
        var service = (ServerTiaFileService)RuntimeHelpers.GetUninitializedObject(typeof(ServerTiaFileService));
        Set(service, "_commercialService", commercial.Object);
        Set(service, "_statisticsService", statistics);
        Set(service, "_httpService", cloud.HttpService);
        Set(service, "_configuration", cloud.Configuration);
        return service;
    }

    private static void Set(object target, string field, object value) =>
        typeof(ServerTiaFileService).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);
}
