namespace Cyravex.Base.Settings;

public interface IAppSettingsExtension : IAppSettingsBase
{
    /// <summary>
    /// Allows users to choose to use CAPDs with more options. User setting inside tst_setting.xml.
    /// </summary>
    string IpcCapdFilePath { get; set; }

    /// <summary>
    /// Flag marking a headquarters installation.
    /// </summary>
    bool IsHeadquaterVersion { get; set; }
}
