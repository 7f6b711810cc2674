/*
 * Decides whether the sizer objects in a project graph all share one sizer version, decides
 * whether a project may be opened, and stamps the current sizer version onto those objects. A
 * sizer object is a device whose DeviceTypeId matches an entry of SizerDeviceTypes, or an
 * extensible group whose "GroupTypeId" property matches an entry of SizerGroupTypes; every method
 * picks objects through these two lists. CanProjectBeLoaded first calls
 * DoesProjectContainSizerObjects, then TryGetConsistentSizerVersion, and compares the result with
 * the current version from TstReadVersionInfo. Versions are read and written through objects from
 * TstVersionInfoProvider, keyed by a SizerDevice or SizerGroup built from the object's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.SizerVersionControl;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Shared.Common.PlugIn.ProjectVersionControl
{
    public static class TstProjectVersionControl
    {
        /// <summary>
        /// Device type ids are held as strings because DeviceType.DeviceTypeId is compared as a
        /// string. The list order is the order in which devices are visited, so the first matching
        /// device sets the reference version in TryGetConsistentSizerVersion.
        /// </summary>
        private static readonly List<string> SizerDeviceTypes = new List<string>
        {
            Guids4Plugin.RotaryMotorDeviceTypeId.ToString(),
            Guids4Plugin.AlienMotorDeviceTypeId.ToString(),
            Guids4Plugin.FrequencyConverterDeviceTypeId.ToString(),
            Guids4Plugin.LoadCycleDeviceTypeId.ToString(),
            Guids4Plugin.LoadCycleImportDeviceTypeId.ToString(),
            Guids4Plugin.MotionProfileDeviceTypeId.ToString(),
            Guids4Plugin.MechanicalSystemDeviceTypeId.ToString(),
            Guids4Plugin.SpindleWithLoadPointsDeviceTypeId.ToString(),
            Guids4Plugin.ConstantLoadDeviceTypeId.ToString(),
            Guids4Plugin.DriveSystemDeviceTypeId.ToString(),
            Guids4Plugin.MotorModuleDeviceTypeId.ToString(),
            Guids4Plugin.LineModuleDeviceTypeId.ToString(),
            Guids4Plugin.ControlUnitDeviceTypeId.ToString(),
            Guids4Plugin.PowerSupply24VDeviceTypeId.ToString(),
            Guids4Plugin.DcLink24VDeviceTypeId.ToString(),
            Guids4Plugin.Ce24VDeviceTypeId.ToString()
        };

        /// <summary>
        /// Group type ids are matched against the string in each extensible group's "GroupTypeId"
        /// property, and groups are always visited after all devices.
        /// </summary>
        private static readonly List<string> SizerGroupTypes = new List<string>
        {
            Guids4Plugin.AxisGroupTypeId.ToString(),
            Guids4Plugin.LoadContainerGroupTypeId.ToString(),
            Guids4Plugin.DcLinkGroupTypeId.ToString(),
            Guids4Plugin.ControlElectronicsGroupTypeId.ToString(),
            Guids4Plugin.MultiAxisGroupTypeId.ToString(),
            Guids4Plugin.GantryGroupTypeId.ToString(),
            Guids4Plugin.MainSubGroupTypeId.ToString()
        };

        /// <summary>
        /// Sets the last sizer version for all devices and extensible groups.
        /// </summary>
        /// <param name="graph">
        /// The graph with the devices and extensible groups.
        /// </param>
        public static void UpdateSizerVersionInProject(IGraph graph)
        {
            // A null graph makes the update a no-op rather than an error.
            if (graph == null)
            {
                return;
            }

            // Write must be allowed to be able to update the project
            IWriteVersionInfo versionWriter = TstVersionInfoProvider.GetWriteVersionInfo(graph);

            // Both collections are materialized once, so every type in the lists filters the same
            // snapshot instead of enumerating the graph again.
            IDevice[] devices = graph.GetDevices().ToArray();
            IReadOnlyExtensibleGroup[] extensibleGroups = graph.GetExtensibleGroups().ToArray();

            foreach (string deviceType in SizerDeviceTypes)
            {
                foreach (IDevice device in devices.Where(y => y.DeviceType.DeviceTypeId == deviceType))
                {
                    // Objects whose type is in neither list are not touched and keep whatever
                    // version they already had.
                    versionWriter.SetCurrentSizerVersion(new SizerDevice(device.Id));
                }
            }

            foreach (string groupType in SizerGroupTypes)
            {
                foreach (IReadOnlyExtensibleGroup eg in extensibleGroups.Where(y => y.GetProperty("GroupTypeId") == groupType))
                {
                    if (eg != null)
                    {
                        versionWriter.SetCurrentSizerVersion(new SizerGroup(eg.Id));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the graph has at least one sizer object and every one of them has
        /// a non-null version equal to the first one found; commonSizerVersion then holds that
        /// version, otherwise it is null. A null versionReader yields null for the first object, so
        /// the result is false. Example: two motors at 1.2 and a DC link group at 1.3 return false
        /// when the group is reached.
        /// </summary>
        public static bool TryGetConsistentSizerVersion(IReadOnlyGraph readOnlyGraph, IReadVersionInfo? versionReader, out Version commonSizerVersion)
        {
            commonSizerVersion = null;
            Version? firstVersion = null;

            if (readOnlyGraph == null)
            {
                return false;
            }

            IReadOnlyDevice[] devices = readOnlyGraph.GetDevices().ToArray();
            IReadOnlyExtensibleGroup[] extensibleGroups = readOnlyGraph.GetExtensibleGroups().ToArray();

            foreach (string deviceType in SizerDeviceTypes)
            {
                foreach (IReadOnlyDevice device in devices.Where(y => y.DeviceType.DeviceTypeId == deviceType))
                {
                    Version version = versionReader?.GetSizerVersionOfObject(new SizerDevice(device.Id));

                    // A single sizer object without a stored version makes the whole graph
                    // inconsistent at once.
                    if (version == null)
                    {
                        return false;
                    }

                    // System.Version overloads == and != to compare by value, so two separately
                    // read but equal versions count as matching.
                    if (firstVersion == null)
                    {
                        firstVersion = version; // Get the first version inside the graph
                    }
                    else if (firstVersion != version)
                    {
                        return false;
                    }
                }
            }

            foreach (string groupType in SizerGroupTypes)
            {
                foreach (IReadOnlyExtensibleGroup eg in extensibleGroups.Where(y => y.GetProperty("GroupTypeId") == groupType))
                {
                    Version version = versionReader?.GetSizerVersionOfObject(new SizerGroup(eg.Id));

                    if (version == null)
                    {
                        return false;
                    }

                    if (firstVersion == null)
                    {
                        firstVersion = version; // Get the first version inside the graph
                    }
                    else if (firstVersion != version)
                    {
                        return false;
                    }
                }
            }

            // This is reached with no version only when the graph holds no sizer object, and that
            // case is reported as not consistent.
            if (firstVersion == null)
            {
                return false;
            }

            commonSizerVersion = firstVersion;
            return true;
        }

        /// <summary>
        /// Returns true for a graph without sizer objects (a null graph counts as one), for a
        /// consistent version equal to the current one, and for a differing version that is
        /// officially released and still supported. No conversion is done in any of these cases,
        /// and every other path returns false.
        /// </summary>
        public static bool CanProjectBeLoaded(IReadOnlyGraph graph, ISizerLogger? sizerLogger)
        {
            // If the project is empty, we don't need to check the version inside the project
            if (!DoesProjectContainSizerObjects(graph))
            {
                return true;
            }

            // Read : Read version information
            IReadVersionInfo versionReader = TstVersionInfoProvider.GetReadOnlyVersionInfo(graph);
            // Inconsistent also covers objects with no version at all, so both cases lead to the
            // same error message.
            bool versionOfGraphConsistent = TryGetConsistentSizerVersion(graph, versionReader, out Version? sizerVersionOfGraph);
            Version currentSizerVersion = TstReadVersionInfo.GetCurrentSizerVersion();

            // Eventually convert the project or notify the user that not consistent project is given.
            if (versionOfGraphConsistent)
            {
                // A version equal to the running one is accepted without checking release or
                // support.
                if (sizerVersionOfGraph == currentSizerVersion) // The project can be opened
                {
                    return true;
                }
                else if (versionReader.IsVersionOfficialReleased(sizerVersionOfGraph)) // Check identifier only if the project is a released project
                {
                    if (!versionReader.IsVersionSupported(sizerVersionOfGraph))
                    {
                        sizerLogger?.Error("Failed to load project. The project is too old and it's not longer supported.");
                        return false;
                    }
                    else
                    {
                        // No conversions are necessary in TST
                        return true;
                    }
                }
            }
            else
            {
                sizerLogger?.Error("Failed to load project. Inconsistent version has been found!");
            }

            // This is also reached for a consistent version that differs from the current one and
            // is not officially released, and that case returns false without logging.
            return false;
        }

        /// <summary>
        /// Stops at the first type with any match, and devices are checked before groups. A null
        /// graph counts as containing no sizer objects.
        /// </summary>
        public static bool DoesProjectContainSizerObjects(IReadOnlyGraph readOnlyGraph)
        {
            if (readOnlyGraph == null)
            {
                return false;
            }

            IReadOnlyDevice[] devices = readOnlyGraph.GetDevices().ToArray();
            IReadOnlyExtensibleGroup[] extensibleGroups = readOnlyGraph.GetExtensibleGroups().ToArray();

            foreach (string deviceType in SizerDeviceTypes)
            {
                if (devices.Where(y => y.DeviceType.DeviceTypeId == deviceType).Any())
                {
                    return true;
                }
            }

            foreach (string groupType in SizerGroupTypes)
            {
                if (extensibleGroups.Where(y => y.GetProperty("GroupTypeId") == groupType).Any())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
