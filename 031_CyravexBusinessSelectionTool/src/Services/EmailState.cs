namespace Cyravex.Business.SelectionTool.Services;

/// <summary>
/// Specifies the current state of an email after being sent.
/// </summary>
public enum EmailState
{
    /// <summary>
    /// An email is currently sent.
    /// </summary>
    Sending = 0,
    /// <summary>
    /// An email has been cancelled by the user.
    /// </summary>
    Cancelled = 1,
    /// <summary>
    /// An email was successfully sent.
    /// </summary>
    Success = 2,
    /// <summary>
    /// An error has occurred while sending an email.
    /// </summary>
    Error = 3
};
