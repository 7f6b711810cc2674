// The desktop's mail hand-off (the shell registers it; the send-mail path "via mail client" opens the user's mail program with a prepared mail).
namespace Cyravex.SelectionTool.Platform.Services.Mail;

public interface IMailService
{
    /// <summary>Opens the user's mail program with the mail prepared; false when no mail program takes it.</summary>
    bool OpenInMailClient(string to, string subject, string body);
}
