using System.ComponentModel;
using System.Net.Mail;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.Siemens.Mail;
using Cyravex.TstCloud.Business.Web.Services;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>Support mail over SMTP: each mail's sending state is kept under its id until it is removed.</summary>
public class SupportMailSenderTests
{
    [Fact]
    public async Task MailsSentFromSeveralThreadsAtOnceAllKeepTheirState()
    {
        var smtp = new Mock<ISmtpClient>();
        // The mail thread reports completion while other requests are still sending.
        smtp.Setup(s => s.SendAsync(It.IsAny<MailMessage>(), It.IsAny<object>(), It.IsAny<SendCompletedEventHandler>(),
                It.IsAny<string>(), It.IsAny<int>(), It.IsAny<bool>(), It.IsAny<string>(), It.IsAny<string>()))
            .Callback((MailMessage _, object token, SendCompletedEventHandler completed, string _, int _, bool _, string _, string _) =>
                completed(null, new AsyncCompletedEventArgs(null, false, token)));
        var service = new EmailSenderService(Mock.Of<ITstWebConfiguration>(), smtp.Object);
        var ids = new Guid[20000];

        await Task.Run(() => Parallel.For(0, ids.Length, new ParallelOptions { MaxDegreeOfParallelism = 8 }, i =>
        {
            ids[i] = service.SendAsync(new MailMessage());
            service.RemoveState(service.SendAsync(new MailMessage()));
        })).WaitAsync(TimeSpan.FromMinutes(1));

        Assert.All(ids, id => Assert.Equal(EmailState.Success, service.GetState(id)));
    }

    [Fact]
    public void AMailThatCannotBeHandedToTheServerIsReportedAsFailed()
    {
        // No SMTP host configured: the client refuses the mail at once.
        var service = new EmailSenderService(Mock.Of<ITstWebConfiguration>(c => c.SupportNotificationSmtpPort == 25), new Cyravex.SelectionTool.Platform.Siemens.Mail.SmtpClient());

        var id = service.SendAsync(new MailMessage("tool@example.com", "support@example.com", "Support", "The CPU does not fit."));

        Assert.Equal(EmailState.Error, service.GetState(id));
    }
}
