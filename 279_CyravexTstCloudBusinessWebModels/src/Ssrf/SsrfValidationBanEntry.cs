namespace Cyravex.TstCloud.Business.Web.Models.Ssrf;

/// <summary>
/// One banned text or regular expression of the SSRF validation (see <see cref="SsrfValidationOptions"/>).
/// </summary>
public class SsrfValidationBanEntry
{
    /// <summary>The banned text, or the pattern of a banned regular expression.</summary>
    public string Value { get; init; }
}
