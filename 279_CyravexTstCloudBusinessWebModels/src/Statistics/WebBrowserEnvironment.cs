/*
 * Data contract describing the client's browser and session for statistics: language, country,
 * operating system, screen size and orientation, user agent, edition and versions, each under a
 * fixed JSON name.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.Statistics
{
  /// <summary>
  /// The debugger view shows only BrowserLanguage and OperatingSystem.
  /// </summary>
  [DataContract]
  [DebuggerDisplay("Language={BrowserLanguage}, System={OperatingSystem}")]
  public class WebBrowserEnvironment
  {
    [DataMember(Name = "browserLanguage")]
    public String BrowserLanguage { get; set; }

    [DataMember(Name = "countryInfo")]
    public String CountryInfo { get; set; }

    [DataMember(Name = "dotNetVersion")]
    public String DotNetVersion { get; set; }

    [DataMember(Name = "edition")]
    public String Edition { get; set; }

    [DataMember(Name = "operatingSystem")]
    public String OperatingSystem { get; set; }

    [DataMember(Name = "orientation")]
    public String Orientation { get; set; }

    [DataMember(Name = "screenSize")]
    public String ScreenSize { get; set; }

    /// <summary>
    /// Nullable, so an unknown session start serializes as null rather than the minimum DateTime.
    /// </summary>
    [DataMember(Name = "sessionStart")]
    public DateTime? SessionStart { get; set; }

    [DataMember(Name = "siemensIntranet")]
    public Boolean SiemensIntranet { get; set; }

    [DataMember(Name = "userAgent")]
    public String UserAgent { get; set; }

    // Version of the website solution
    [DataMember(Name = "version")]
    public String Version { get; set; }
  }
}
