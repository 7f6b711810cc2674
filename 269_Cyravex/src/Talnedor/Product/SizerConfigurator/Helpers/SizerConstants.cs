/*
 * Holds the string and number constants for the sizer configurator: two Uninstall registry key
 * paths and the value names read under them, file and folder names used in the temp folder and
 * archive, the executable's relative path, a text id, the lowest accepted version and the XML
 * namespace.
 */
namespace Cyravex.Talnedor.Product.SizerConfigurator.Helpers;

public class SizerConstants
{
    public const string RegistryKeyWin64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
    public const string RegistryKeyWin32 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

    public const string SizerConfiguration = "SizerConfiguration";
    /// <summary>
    /// The .sztst suffix here repeats Extension.
    /// </summary>
    public const string BasisConfiguration = "BasisConfiguration.sztst";
    public const string MetaDataXml = "MetaData.xml";
    public const string ConfigurationXml = "Configuration.xml";
    public const string TempFolderName = "temp";
    public const string Extension = ".sztst";

    public const string SizerExePath = @"bin\u7wsifax.exe";
    public const string HyperLinkTextId = "Sizer.SizerHyperLink";
    public const string Sizer = "SIZER";
    public const string Database = "Database";
    public const string DisplayName = "DisplayName";
    public const string DisplayVersion = "DisplayVersion";
    public const string InstallLocation = "InstallLocation";

    /// <summary>
    /// Kept as a double, the same type that GetSizerVersion returns.
    /// </summary>
    public const double MinimalSizerVersion = 3.13;

    public const string SiemensNamespace = "http://siemens.com";
}
