/*
 * Stamps an object with the running assembly version and appends each version change to a text log
 * under "SIZER_MigrationHistory". Reads go through the base's read-only persistence and writes
 * through the writable one; both are taken from the accessor's Current at construction.
 */
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Shared.Common.PlugIn.SizerVersionControl;

public class TstWriteVersionInfo : TstReadVersionInfo, IWriteVersionInfo
{
  private IPropertyPersistence PropertyPersistence { get; }

  public TstWriteVersionInfo(IPersistenceAccessor persistenceAccessor) : base(persistenceAccessor.Current)
  {
    PropertyPersistence = persistenceAccessor.Current;
  }

  public void SetCurrentSizerVersion(SizerObject sizerObject)
  {
    // Read before the overwrite below, because the history needs the previous stamp.
    var actualVersion = ReadOnlyPropertyPersistence.ReadString(sizerObject, "SIZER_Version");
    var currentVersion = GetCurrentSizerVersion().ToString();

    PropertyPersistence.WriteString(sizerObject, "SIZER_Version", currentVersion);
    UpdateSizerVersionHistory(sizerObject, actualVersion, currentVersion);
  }

  private void UpdateSizerVersionHistory(SizerObject sizerObject, string lastVersion, string currentVersion)
  {
    string newHistory = null;
    if (string.IsNullOrEmpty(lastVersion))
    {
      newHistory = "Created with " + currentVersion;
    }
    else
    {
      newHistory = ReadOnlyPropertyPersistence.ReadString(sizerObject, "SIZER_MigrationHistory");
      if (string.IsNullOrEmpty(newHistory))
      {
        // Previous stamp 1.0 but no log gives "unknown before 1.0; 1.0 => 2.0" once the step below
        // appends.
        newHistory = "unknown before " + lastVersion;
      }

      // Appended even when both versions match, e.g. "; 2.0 => 2.0".
      newHistory += "; " + lastVersion + " => " + currentVersion;
    }

    PropertyPersistence.WriteString(sizerObject, "SIZER_MigrationHistory", newHistory);
  }
}
