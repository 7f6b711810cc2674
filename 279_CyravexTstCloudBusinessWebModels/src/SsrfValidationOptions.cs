/*
 * Options listing banned literal strings, banned regular expressions and ignored paths.
 * BannedConvertedRegex compiles each BannedRegex entry's Value into a Regex on first read and
 * caches the pairs, so later reads reuse them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Cyravex.TstCloud.Business.Web.Models.Ssrf;

namespace Cyravex.TstCloud.Business.Web.Models;

public class SsrfValidationOptions
{
    public List<SsrfValidationBanEntry>? BannedStrings { get; init; }

    public List<SsrfValidationBanEntry>? BannedRegex { get; init; }

    /// <summary>
    /// Kept out of JSON because it is derived from BannedRegex.
    /// </summary>
    [JsonIgnore]
    public List<(SsrfValidationBanEntry bannedRegex, Regex regex)>? BannedConvertedRegex
    {
        get
        {
            return _bannedConvertedRegex ??= BannedRegex.Select(r => (r, new Regex(r.Value))).ToList();
        }
    }

    public List<string>? IgnoredPaths { get; init; }
    
    private List<(SsrfValidationBanEntry bannedRegex, Regex regex)>? _bannedConvertedRegex;
}
