// Missing from the first commit: the program's configuration (267 registers it for IConfiguration): the application
// settings of the program's config file, under the setting names of GlobalConstants.ApplicationProperties.
using System.Configuration;
using Cyravex.Business.Configuration;
using static Cyravex.Business.GlobalConstants.ApplicationProperties;
using IConfiguration = Cyravex.Business.Configuration.IConfiguration;

namespace Cyravex.SelectionTool.Platform.Configuration;

/// <summary>
/// Each value is the application setting of that name (<c>appSettings</c> of the program's config file); a setting that
/// is not there reads as null.
/// </summary>
public class TstConfiguration : IConfiguration
{
    public string this[string settingsName] => ConfigurationManager.AppSettings[settingsName];

    public string ActualEditionFilePath => this[Cyravex.Business.GlobalConstants.ApplicationProperties.ActualEditionFilePath];

    public string BreakingNewsFile => this[Path.BreakingNewsFile];

    public string ConnectionCode => this[Server.ConnectionCode];

    public string DynamicTstCloudUrl => this[Server.DynamicTstCloudUrl];

    public string DataFolderPath => this[Path.DataFolderPath];

    public string ExportGraphicsPath => this[Path.ExportGraphicsPath];

    public string FeatureConditionsFile => this[nameof(FeatureConditionsFile)];

    public string GraphicsPath => this[Path.GraphicsPath];

    public string IpcCapdFile => this[Path.IpcCapdFile];

    public string LogFilePath => this[Path.LogFilePath];

    public string MedapsHtmFilePath => this[nameof(MedapsHtmFilePath)];

    public string MediaInformationsFile => this[Path.MediaInformationsFile];

    public string MediaInformationsPath => this[Path.MediaInformationsPath];

    public string NetworkGraphicsPath => this[Path.NetworkGraphicsPath];

    public string ExtractedGraphicsPath => this[Path.ExtractedGraphicsPath];

    public string OriginalRemoteNet => this[Server.OriginalRemoteNet];

    public string SharedContentPath => this[Path.SharedContentPath];

    public string TargetServer => this[Server.TargetServer];

    public string VirtualDirectoryRootPath => this[Path.VirtualDirectoryRootPath];

    public string QuadatoExportApiProductionDomain => this[Path.QuadatoExportApiProductionDomain];

    public string QuadatoExportApiProductionPath => this[Path.QuadatoExportApiProductionPath];
}
