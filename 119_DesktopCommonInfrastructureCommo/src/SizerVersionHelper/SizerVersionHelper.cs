using Cyravex.Plugin;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;

namespace Desktop.Common.Infrastructure.Commons.SizerVersionHelper;

public static class SizerVersionHelper
{
    /// <summary>
    /// Get the current SIZER version
    /// </summary>
    public static Version GetCurrentSizerVersion()
    {
        // This is the version of the assembly holding this helper, not the host's version.
        var assembly = Assembly.GetExecutingAssembly().GetName();
        return assembly.Version;
    }

    /// <summary>
    /// Gets the SIZER version from <see cref="IReadOnlyPropertyContainer"/>.
    /// </summary>
    public static Version? GetSizerVersionFromPropertyContainer(IReadOnlyPropertyContainer propertyContainer)
    {
        var sortCriteria = SerializationHelperCommons.RestoreString(propertyContainer, "SIZER_Version");

        // A missing or unparsable stored value gives null.
        if (Version.TryParse(sortCriteria, out var version))
        {
            return version;
        }

        return null;
    }

    /// <summary>
    /// Determines whether the version in the <see cref="IReadOnlyPropertyContainer"/> fits the current SIZER version.
    /// </summary>
    public static bool HasPropertyContainerTheCurrentSizerVersion(IReadOnlyPropertyContainer propertyContainer)
    {
        var currentSizerVersion = GetCurrentSizerVersion();
        var containerVersion = GetSizerVersionFromPropertyContainer(propertyContainer);

        // A container with no valid version never matches the current one.
        return containerVersion == currentSizerVersion;
    }

    /// <summary>
    /// Determines whether the version in the given item <see cref="IProjectTreeItem"/> fits the current SIZER version.
    /// If the given item is no SIZER item <see cref="ProjectTreeHelper.IsSizerDeviceOrGroup"/>, it returns false.
    /// </summary>
    public static bool ItemVersionFitsCurrentVersion(IProjectTreeItem item)
    {
        if (item is IProjectTreeDevice projectTreeDevice)
        {
            return HasPropertyContainerTheCurrentSizerVersion(projectTreeDevice.Device);
        }

        if (item is IProjectTreeExtensibleGroup treeExtensibleGroup)
        {
            return HasPropertyContainerTheCurrentSizerVersion(treeExtensibleGroup.Group);
        }

        return false;
    }

    /// <summary>
    /// Determines if the SIZER version from the items fits to the current SIZER version.
    /// If they do not, an <see cref="InvalidOperationException"/> is thrown.
    /// </summary>
    public static void ThrowExceptionIfVersionNotFits(IEnumerable<IProjectTreeItem> items)
    {
        // Only the first item is checked. An empty or null sequence gives null, and that returns
        // early.
        var element = items?.FirstOrDefault();

        if (!ProjectTreeHelper.IsSizerDeviceOrGroup(element))
        {
            // we do not need to care if the element is not a data entity
            return;
        }

        // Sizer items that are stored under another version block further updates.
        if (!ItemVersionFitsCurrentVersion(element))
        {
            // we want to let the user know that the version is invalid and stop any further update actions from the data entity
            throw new InvalidOperationException($"invalid item version");
        }
    }
}
