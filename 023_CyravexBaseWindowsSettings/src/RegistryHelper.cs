/*
 * Writes per-user registry entries under HKEY_CURRENT_USER: the application's location and file
 * version under a fixed subkey, and a file-extension association with an open command and an icon
 * under Software\Classes. Both public entry points catch any exception and log a warning instead
 * of throwing.
 */
using Cyravex.Base.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Microsoft.Win32;
using Cyravex.Reflection;
using System;
using System.Diagnostics;

namespace Cyravex.Base.Windows.Settings {

  public static class RegistryHelper {

    public const string TstRegistrySubKey = @"SOFTWARE\SiemensIndustryConfiguration\TiaSelectionTool\";
    public const string PathKeyName = "Path";
    public const string LatestVersionKeyName = "LatestVersion";
    private const string FileExtensionSubKey = @"Software\Classes\";

    private const string FileExtension = ".tia";

    public static void InsertRegistryPath() {
      try {
        var hklm = Registry.CurrentUser;
        // The subkey is opened for writing and is created when it does not exist yet.
        var registrySubKey = hklm.OpenSubKey(TstRegistrySubKey, true) ?? hklm.CreateSubKey(TstRegistrySubKey);

        if (registrySubKey == null) {
          return;
        }

        var location = ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyLocation;
        SetValue(registrySubKey, PathKeyName, location, RegistryValueKind.String);

        var versionInfo = FileVersionInfo.GetVersionInfo(location);
        // With RegistryValueKind.Unknown, SetValue picks the kind from the value, a string here.
        SetValue(registrySubKey, LatestVersionKeyName, versionInfo.FileVersion, RegistryValueKind.Unknown);

      } catch (Exception ex) {
        GLog.Warning("Could not insert registry path.", ex);
      }
    }


    public static void SetValue(RegistryKey registryKey, string keyName, string value, RegistryValueKind valueKind) {
      // The old value is deleted first, discarding its previous kind before the new write.
      var registryValues = registryKey.GetValue(keyName);
      if (registryValues != null) {
        registryKey.DeleteValue(keyName);
      }

      registryKey.SetValue(keyName, value, valueKind);
    }


    public static void RegisterTiaFileExtension() {
      try {

        // File Association
        RegistryKey key = Registry.CurrentUser.CreateSubKey(FileExtensionSubKey + FileExtension);

        if (key == null) {
          return;
        }

        // An empty name sets the key's default value, which the shell shows as the file type
        // description.
        key.SetValue(string.Empty, "Tia Selection Tool Project");
        key.Close();

        // Shell Open Action
        key = Registry.CurrentUser.CreateSubKey(FileExtensionSubKey + FileExtension + @"\Shell\Open\command");

        if (key == null) {
          return;
        }

        var location = ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyLocation;

        // The shell replaces %L with the opened file's long path, passed as a quoted argument.
        key.SetValue(string.Empty, "\"" + location + "\" \"%L\"");
        key.Close();

        // Default Icon
        key = Registry.CurrentUser.CreateSubKey(FileExtensionSubKey + FileExtension + @"\DefaultIcon");

        if (key == null) {
          return;
        }

        // The icon path is the entry assembly folder plus a relative path, and it is not checked
        // for existence.
        key.SetValue(string.Empty, AssemblyHelper.GetEntryAssemblyFolder() + @"\data\Graphics\Icon\TST_Logo.ico");
        key.Close();
      } catch (Exception ex) {
        GLog.Warning("Could not register file extension.", ex);
      }
    }


  }
}
