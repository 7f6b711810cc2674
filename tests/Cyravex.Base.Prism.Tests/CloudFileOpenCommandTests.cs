using System.Runtime.CompilerServices;
using System.Text;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Text;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>Opening a cloud project: its content is downloaded to the temporary cloud folder and opened from there.</summary>
[Collection("ServiceLocator")]
public class CloudFileOpenCommandTests
{
    [Fact]
    public void AProjectNameWithARelativeFolderIsDownloadedIntoTheCloudFolder()
    {
        var name = "Plant " + Guid.NewGuid().ToString("N");
        var inside = Path.Combine(CloudFileOpenCommand.GetTemporaryCloudRootPath(), name + ".tiacloud");
        var outside = Path.Combine(Path.GetTempPath(), name + ".tiacloud");
        var commandContext = new Mock<ICommandContext>();
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(ITextProvider<string>)] = Mock.Of<ITextProvider<string>>(t => t.GetText(It.IsAny<string>()) == "{0}"),
            [typeof(IInfoWaitingPopUpService)] = Mock.Of<IInfoWaitingPopUpService>(),
            [typeof(IServerFileService)] = Mock.Of<IServerFileService>(s =>
                s.Open(It.IsAny<ServerFile>()) == new ServerFile("7") { Content = new MemoryStream(Encoding.UTF8.GetBytes("project")) }),
            [typeof(ICommandContext)] = commandContext.Object
        });

        try
        {
            // The constructor names 283's IPopupService (whose signatures need PresentationFramework, missing on this
            // host): the command is set up as its constructor sets it, without a popup service.
            var command = (CloudFileOpenCommand)RuntimeHelpers.GetUninitializedObject(typeof(CloudFileOpenCommand));
            command.AddInRecentFiles = command.ApplyAsCurrentFile = true;
            command.ProjectId = "7";
            command.ProjectName = "../" + name;
            command.Execute(null);

            Assert.False(File.Exists(outside));
            Assert.Equal("project", File.ReadAllText(inside));
            commandContext.Verify(c => c.OnFileOpenExecute(inside, false, true, true));
        }
        finally
        {
            File.Delete(inside);
            File.Delete(outside);
        }
    }
}
