/*
 * Shared catalog constants: two enums for how the catalog is opened and which navigation it shows,
 * plus string keys for catalog kinds, command labels, folder names, root and library ids, catalog
 * positions and sketch entries. Everything is either const or computed from consts, so nothing
 * here changes at run time.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Constants
{
    public static class CatalogConstants
    {
        /// <summary>
        /// What the catalog is opened for (missing from the first commit; 016's catalog presenter switches on it).
        /// </summary>
        public enum EditModes
        {
            /// <summary>
            /// As the first member, None has the value 0, so an EditModes field that was never
            /// assigned reads as None.
            /// </summary>
            None,
            Add,
            Edit,
            CatalogItem,
            Accessories
        }

        /// <summary>
        /// The navigation shown above the catalog (missing from the first commit).
        /// </summary>
        public enum NavigationBars
        {
            /// <summary>
            /// Non is likewise the zero value, so an unset NavigationBars field means no
            /// navigation.
            /// </summary>
            Non,
            BreadCrumb,
            Tabs
        }

        public const string NonFixCatalog = "NonFix";
        public const string FixCatalog = "Fix";

        public const string GoToDc24VoltLabel = "GoToDc24VoltCommand";
        public const string GoToSignalConverterLabel = "GoToSignalConverterCommand";
        public const string OpenSmartFilterLabel = "OpenSmartFilterCommand";
        public const string NewEngineeringSoftwareLabel = "NewEngineeringSoftwareCommand";

        /// <summary>
        /// An iterator: each enumeration yields the four labels afresh in this fixed order, which
        /// is not the order in which the constants are declared above.
        /// </summary>
        public static IEnumerable<string> CommandLabels
        {
            get
            {
                yield return NewEngineeringSoftwareLabel;
                yield return OpenSmartFilterLabel;
                yield return GoToDc24VoltLabel;
                yield return GoToSignalConverterLabel;
            }
        }

        public const string StarterKitsFolder = "StarterKits";
        public const string SiplusFolder = "SIPLUS";
        public const string InoxFolder = "INOX";
        public const string ExtensionUnits = "ExtensionUnits";
        public const string ControlElements = "ControlElements";

        public const string RootCatalogId = "DeviceFamilies";
        public const string RootCatalogSource = "Family";
        /// <summary>
        /// Positions are kept as text, so any caller that needs numeric order has to parse them
        /// first.
        /// </summary>
        public const string RootCatalogPosition = "0";
        public const string FamilyCatalogPosition = "200";
        public const string TopItemCatalogPosition = "9999";

        public const string LibraryRootId = "Library";

        public const string CatalogInfosId = "CatalogInfos";

        public const string Sketches = "Sketches";
        public const string SketchRacks = "SketchRacks";
        public const string SketchesRacks = "SketchesRacks";
        private const string NoDeviceForRack = "Sketches.Device.NoDeviceForRack";
        public const string NonSketchableDevices = "Sketches.NonSketchableDevices";
        public const string SketchableDevices = "Sketches.SketchableDevices";

        /// <summary>
        /// nameof gives the text "SelectionTypeId", so the value equals the constant's own name,
        /// and renaming the constant changes the stored value too.
        /// </summary>
        public const string SelectionTypeId = nameof(SelectionTypeId);
    }
}
