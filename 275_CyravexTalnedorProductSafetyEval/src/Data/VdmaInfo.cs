using System.IO;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Provides basic information about a
/// <see cref="T:Cyravex.Tst.Product.SafetyEvaluation.Business.Data.Vdma" />
/// </summary>
public class VdmaInfo {
  /// <summary>Default constructor for an empty VDMA Info</summary>
  public VdmaInfo() {
  }

  /// <summary>
  /// Creates a new
  /// <see cref="T:Cyravex.Tst.Product.SafetyEvaluation.Business.Data.VdmaInfo" />
  /// </summary>
  /// <param name="version">
  /// <para>
  /// Version of the
  /// <see cref="T:Cyravex.Tst.Product.SafetyEvaluation.Business.Data.Vdma" />
  /// </para>
  /// <para>( E.g. "V2.0")</para>
  /// </param>
  /// <param name="name">
  /// <para>Name of the Manufacturer which provided the VDMA</para>
  /// </param>
  /// <param name="dbFileName">
  /// <para>The filename of the VDMA, </para>
  /// <para>E.g. "siemens.xml"</para>
  /// </param>
  /// <param name="iconFileName">
  /// <para>Filename of the logo of the manufacturer, </para>
  /// <para>E.g. "frontpage.png"</para>
  /// </param>
  /// <param name="url">
  /// <para>Homepage or website with further information about the manufacturer.</para>
  /// </param>
  public VdmaInfo(string version, string name, string dbFileName, string iconFileName,
                  string url)
  {
    Version      = version;
    Name         = name;
    DbFileName   = dbFileName;
    IconFileName = iconFileName;

    Url = EnsureUrlProtocol(url);
  }

  /// <summary>
  /// Except also removes duplicate characters, so "aab.xml" becomes "ab.xml".
  /// </summary>
  [Obsolete("Use SanitizedDbFileName")]
  public string BrokenDbFileName =>
      new(DbFileName.Except(Path.GetInvalidFileNameChars()).ToArray());


  /// <summary>
  /// <para>The filename of the VDMA</para>
  /// </summary>
  public string DbFileName { get; }

  /// <summary>
  /// <para>
  /// Relative path to the file. (e.g. frontpage.png)
  /// </para>
  /// </summary>
  public string IconFileName { get; }

  /// <summary>
  /// <para>May display the name of the manufacturer or the VDMA</para>
  /// </summary>
  public string Name { get; }

  /// <summary>
  /// <para>The filename of the VDMA without characters that are invalid in file names</para>
  /// </summary>
  public string SanitizedDbFileName =>
      new(DbFileName.Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray());

  /// <summary>
  /// <para>The url to the manufacturer homepage or website</para>
  /// </summary>
  public string Url { get; }


  /// <summary>
  /// <para>
  /// The version of the vdma which complies with the version formatting of the
  /// VDMA66413.xsd XML-schema
  /// </para>
  /// </summary>
  public string Version { get; }

  private static string EnsureUrlProtocol(string? url)
  {
    if (string.IsNullOrEmpty(url)) return string.Empty;
    if (!url.StartsWith("http://", StringComparison.InvariantCulture) &&
        !url.StartsWith("https://", StringComparison.InvariantCulture)) return "http://" + url;
    return url;
  }
}
