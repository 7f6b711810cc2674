namespace Cyravex.Business.Configuration
{
  /// <summary>
  /// Typed access to application settings; the indexer reads any setting by its key, such as the
  /// names in ApplicationProperties.
  /// </summary>
  public interface IConfiguration
  {
    string ActualEditionFilePath { get; }

    string BreakingNewsFile { get; }

    string ConnectionCode { get; }

    string DynamicTstCloudUrl { get; }

    string DataFolderPath { get; }

    string ExportGraphicsPath { get; }

    string FeatureConditionsFile { get; }

    string GraphicsPath { get; }

    string IpcCapdFile { get; }

    /// <summary>
    /// Use for settings with no typed property; the key must match the stored name exactly.
    /// </summary>
    string this[string settingsName] { get; }

    string LogFilePath { get; }

    string MedapsHtmFilePath { get; }

    string MediaInformationsFile { get; }

    string MediaInformationsPath { get; }

    string NetworkGraphicsPath { get; }

    string ExtractedGraphicsPath { get; }

    string OriginalRemoteNet { get; }

    string SharedContentPath { get; }

    string TargetServer { get; }

    string VirtualDirectoryRootPath { get; }

    string QuadatoExportApiProductionDomain { get; }

    string QuadatoExportApiProductionPath { get; }

    /// <summary>
    /// Whether the setting of that name is set.
    /// </summary>
    bool ContainsKey(string settingsName) => this[settingsName] != null;

    /// <summary>
    /// The largest file (in MB) that the malware-scan API of the cloud accepts; the setting of this name.
    /// </summary>
    double MalwareScanApiMaxFileSizeInMB => double.Parse(this[nameof(MalwareScanApiMaxFileSizeInMB)], System.Globalization.CultureInfo.InvariantCulture);
  }
}
