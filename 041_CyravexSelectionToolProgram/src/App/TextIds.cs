/*
 * Constant text keys used to look up localized strings, grouped by topic in nested structs. Most
 * keys in File are composed at compile time from the "SGA." prefix, so File.Invalid is
 * "SGA.FileInvalid" and File.NoAccess is "SGA.FileNoAccess"; the import error dialogs use these
 * two. The cloud-related entries and SaveInCloudTitle are written out in full instead.
 * Interpolated strings without holes are plain constants, which is why the $ forms can be const.
 */
namespace Cyravex.SelectionTool.Program.App;

public struct TextIds
{
    /// <summary>
    /// Prefix shared by most File keys below; changing it renames all of them at once.
    /// </summary>
    public const string SolutionGraphAppComponent = "SGA.";
    /// <summary>
    /// The $ has no placeholders, so the value is exactly "AppComponent.TiaFile".
    /// </summary>
    public const string TiaFile = $"AppComponent.TiaFile";
    
    public struct Application
    {
        public const string Prefix = "APP.";
        /// <summary>
        /// Name is written out in full rather than built from Prefix, so changing Prefix does not
        /// affect it.
        /// </summary>
        public const string Name = "APP.Name";
    }

    public struct Error
    {
        public const string NoMailClientMessage = "AppComponent.Error.NoMailClientMessage";
        public const string NoMailClientTitle = "AppComponent.Error.NoMailClientTitle";
    }

    public struct File
    {
        public const string CanNotSave = $"{SolutionGraphAppComponent}CanNotSave";
        public const string ConversionError = $"{SolutionGraphAppComponent}ConversionError";
        public const string Invalid = $"{SolutionGraphAppComponent}FileInvalid";
        public const string MaxUploadSizeExceeded = $"{SolutionGraphAppComponent}MaxUploadSizeExceeded";
        public const string NoAccess = $"{SolutionGraphAppComponent}FileNoAccess";
        public const string NewerVersion = $"{SolutionGraphAppComponent}FileNewerVersion";
        public const string PluginNewerVersionHeader = $"{SolutionGraphAppComponent}PluginNewerVersionHeader";
        public const string PluginNewerVersionMessage = $"{SolutionGraphAppComponent}PluginNewerVersionMessage";
        public const string ShouldSave = $"{SolutionGraphAppComponent}FileShouldSave";
        public const string TestVersion = $"{SolutionGraphAppComponent}FileTestVersion";
        public const string UnknownLoadError = $"{SolutionGraphAppComponent}UnknownError";
        public const string NoSupportedProductFamily = $"{SolutionGraphAppComponent}NoSupportedProductFamily";
        /// <summary>
        /// These cloud keys do not use the "SGA." prefix, even though the $ is present.
        /// </summary>
        public const string OpenProjectLockedTitle = $"LoadSave.Cloud.OpenError.Locked.Title";
        public const string OpenProjectLockedText = $"LoadSave.Cloud.OpenError.Locked.Text";
        public const string SaveInCloudText = $"LoadSave.Cloud.Upload.Text";
        /// <summary>
        /// Unlike its neighbours, this key follows a short dotted scheme.
        /// </summary>
        public const string SaveInCloudTitle = "LOA.SAV.5";
    }

    public struct FileOpenIds
    {
        /// <summary>
        /// Keys used while opening TIA files, each with a fixed "FileOpen.Tia." prefix.
        /// </summary>
        public const string CheckFileContent = "FileOpen.Tia.CheckFileContent";
        public const string CheckFileVersion = "FileOpen.Tia.CheckFileVersion";
        public const string CheckMlfbs = "FileOpen.Tia.CheckMlfbs";
        public const string Generally = "FileOpen.Tia.Generally";
        public const string Generally2 = "FileOpen.Tia.Generally2";
        public const string UnknownFormatTitle = "FileOpen.Tia.UnknownFormatTitle";
        public const string UnknownFormatContent = "FileOpen.Tia.UnknownFormatContent";
        public const string ReadFileContent = "FileOpen.Tia.ReadFileContent";
    }
}
