/*
 * Reads the version stamped on an object under "SIZER_Version" and classifies versions against
 * PublishedSizerVersions. IsVersionSupported requires a listed version not older than
 * VersionTag4Version2020_12. IsOlderThan orders by list position when both are listed, otherwise
 * by numeric comparison.
 */
using System;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Shared.Common.PlugIn.SizerVersionControl;

public class TstReadVersionInfo : IReadVersionInfo
{
  public TstReadVersionInfo(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
  {
    ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
  }

  protected IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

  public static Version GetCurrentSizerVersion()
  {
    // Falls back to 0.0 when the assembly has no version.
    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version ?? new Version();
  }

  public Version GetSizerVersionOfObject(SizerObject sizerObject)
  {
    var stringVersion = ReadOnlyPropertyPersistence.ReadString(sizerObject, "SIZER_Version");

    // A missing or empty stamp gives null.
    if (string.IsNullOrEmpty(stringVersion))
    {
      return null;
    }

    // TryParse leaves the out value null on failure, so unparsable text also returns null.
    Version.TryParse(stringVersion, out var sizerVersionOfObject);
    return sizerVersionOfObject;
  }

  public bool IsVersionOfficialReleased(Version version2Check)
  {
    if (version2Check is null)
    {
      return false;
    }

    return PublishedSizerVersions.GetList().Contains(version2Check);
  }

  public bool IsVersionSupported(Version version2Check)
  {
    if (!IsVersionOfficialReleased(version2Check))
    {
      return false;
    }

    if (version2Check is null)
    {
      return false;
    }

    return !IsOlderThan(version2Check, PublishedSizerVersions.VersionTag4Version2020_12);
  }

  public static bool IsOlderThan(Version version1, Version version2)
  {
    // An earlier list position counts as older, whatever the numbers say.
    var index1 = PublishedSizerVersions.GetList().FindIndex(v => v == version1);
    var index2 = PublishedSizerVersions.GetList().FindIndex(v => v == version2);

    if (index1 != -1 && index2 != -1)
    {
      return index1 < index2;
    }

    // Fallback compares components numerically: 1.2 is older than 1.10.
    return version1 < version2;
  }
}
