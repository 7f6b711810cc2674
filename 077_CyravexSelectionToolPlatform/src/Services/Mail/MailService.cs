// Opens the user's mail program through a mailto: link (the desktop's IMailService).
using System.ComponentModel;
using System.Diagnostics;
using Cyravex.Logging;

namespace Cyravex.SelectionTool.Platform.Services.Mail;

public class MailService : IMailService
{
    public bool OpenInMailClient(string to, string subject, string body)
    {
        var link = "mailto:" + Uri.EscapeDataString(to ?? string.Empty)
                   + "?subject=" + Uri.EscapeDataString(subject ?? string.Empty)
                   + "&body=" + Uri.EscapeDataString(body ?? string.Empty);
        try
        {
            using var process = Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
            return true;
        }
        catch (Win32Exception exception)
        {
            // No program is registered for mailto: links.
            GLog.Warning(this, exception.Message);
            return false;
        }
    }
}
