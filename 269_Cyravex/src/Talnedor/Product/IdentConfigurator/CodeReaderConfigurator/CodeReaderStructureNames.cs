using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator
{
    /// <summary>
    /// This contains the constants for all properties which are calculated and used by the selections.
    /// </summary>
    public struct CodeReaderStructureNames
    {
        /// <summary>
        /// The unique identifier of the root of the product.
        /// </summary>
        public const string RootName = "CodeReaderConfigurator";

        /// <summary>
        /// Constants for the name of the accessory page and its properties
        /// </summary>
        public struct AccessoryPage
        {
            /// <summary>
            /// The name of the accessory page.
            /// </summary>
            public const string Name = "AccessoryPage";

            /// <summary>
            /// The unique identifier of the cable rows.
            /// </summary>
            public const string CableRows = "CableRows";

            /// <summary>
            /// The unique identifier of the power supply rows.
            /// </summary>
            public const string PowerSupplyRows = "PowerSupplyRows";

            /// <summary>
            /// The unique identifier of the mounting rows.
            /// </summary>
            public const string MountingRows = "MountingRows";

            /// <summary>
            /// The unique identifier of the web interface cable rows.
            /// </summary>
            public const string WebInterfaceCableRows = "WebInterfaceCableRows";

            /// <summary>
            /// The unique identifier of the selected lens cover.
            /// </summary>
            public const string LensCover = "LensCover";

            /// <summary>
            /// The unique identifier of the selected lens cover extender.
            /// </summary>
            public const string LensCoverExtender = "LensCoverExtender";

            /// <summary>
            /// The unique identifier of the lens accessory rows.
            /// </summary>
            public const string LensAccessoryRows = "LensAccessoryRows";

            /// <summary>
            /// The unique identifier of the DI/DO cable rows.
            /// </summary>
            public const string DiDoCableRows = "DiDoCableRows";

            /// <summary>
            /// The unique identifier of the general accessory rows.
            /// </summary>
            public const string GeneralAccessoryRows = "GeneralAccessoryRows";

            /// <summary>
            /// The unique identifier of the filters lens cover conflict.
            /// </summary>
            public const string FiltersLensCoverConflict = "FiltersLensCoverConflict";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // The order differs from the declarations: FiltersLensCoverConflict is yielded
                // right after LensCover, ahead of LensCoverExtender. Callers that depend on order
                // see this sequence.
                get
                {
                    yield return CableRows;
                    yield return PowerSupplyRows;
                    yield return MountingRows;
                    yield return WebInterfaceCableRows;
                    yield return LensCover;
                    // This conflict key is part of All on this page. By contrast, the lights page
                    // leaves its conflict key out of its own All.
                    yield return FiltersLensCoverConflict;
                    yield return LensCoverExtender;
                    yield return LensAccessoryRows;
                    yield return DiDoCableRows;
                    // GeneralAccessoryRows is the last key. A new accessory constant is covered
                    // only once it is added here.
                    yield return GeneralAccessoryRows;
                }
            }
        }

        /// <summary>
        /// Constants for the camera and lens page
        /// </summary>
        public struct CameraAndLensPage
        {
            /// <summary>
            /// The name of the camera and lens page
            /// </summary>
            public const string Name = "CameraAndLensPage";

            /// <summary>
            /// The unique identifier of the selected code reader
            /// </summary>
            public const string CodeReaderMlfb = "CodeReaderMlfb";

            /// <summary>
            /// The unique identifier of the code reader count
            /// </summary>
            public const string CodeReaderCount = "CodeReaderCount";

            /// <summary>
            /// The unique identifier of the lens mlfb
            /// </summary>
            public const string LensMlfb = "LensMlfb";

            /// <summary>
            /// The unique identifier of the special lens accessory rows
            /// </summary>
            public const string SpecialLensAccessoryRows = "SpecialLensAccessoryRows";

            /// <summary>
            /// The unique identifier of the data point
            /// </summary>
            public const string SelectedDataPoint = "SelectedDataPoint";

            /// <summary>
            /// The unique identifier of the pixel per dot
            /// </summary>
            public const string PixelPerDot = "PixelPerDot";

            /// <summary>
            /// The unique identifier of the minimum code point size
            /// </summary>
            public const string MinCodePointSize = "MinCodePointSize";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // Every property constant of the camera and lens page is yielded, in declaration
                // order. Name is excluded.
                get
                {
                    yield return CodeReaderMlfb;
                    yield return CodeReaderCount;
                    yield return LensMlfb;
                    yield return SpecialLensAccessoryRows;
                    yield return SelectedDataPoint;
                    yield return PixelPerDot;
                    // MinCodePointSize is the last key. A new constant on this page needs its own
                    // yield to appear in All.
                    yield return MinCodePointSize;
                }
            }
        }

        /// <summary>
        /// Constants for the lights and filters page
        /// </summary>
        public struct LightsAndFiltersPage
        {
            /// <summary>
            /// The name of the lights and filters page
            /// </summary>
            public const string Name = "LightsAndFiltersPage";

            /// <summary>
            /// The unique identifier of the internal lights
            /// </summary>
            public const string InternalLights = "InternalLights";

            /// <summary>
            /// The unique identifier of the external lights
            /// </summary>
            public const string ExternalLights = "ExternalLights";

            /// <summary>
            /// The unique identifier of the external lights cables
            /// </summary>
            public const string ExternalLightsCables = "ExternalLightsCables";

            /// <summary>
            /// The unique identifier of the external lights holder
            /// </summary>
            public const string ExternalLightsHolder = "ExternalLightsHolder";
            /// <summary>
            /// The unique identifier of the filter lights conflict
            /// </summary>
            public const string FilteLightsConflict = "FilteLightsConflict";

            /// <summary>
            /// The unique identifier of the filter
            /// </summary>
            public const string Filter = "Filter";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // FilteLightsConflict is declared on this page but is not yielded, so callers
                // iterating All never see that key. The key string is spelled exactly as the
                // constant, "FilteLightsConflict", and stored data uses that exact spelling.
                get
                {
                    yield return InternalLights;
                    yield return ExternalLights;
                    yield return ExternalLightsCables;
                    yield return ExternalLightsHolder;
                    // Filter is declared after the conflict key but is yielded here as the last
                    // entry.
                    yield return Filter;
                }
            }
        }

        /// <summary>
        /// Constants for the system page
        /// </summary>
        public struct SystemPage
        {
            /// <summary>
            /// The Name of the page
            /// </summary>
            public const string Name = "SystemPage";

            // Input.

            /// <summary>
            /// The unique identifier of the 'StationaryOrMobile'.
            /// </summary>
            public const string StationaryOrMobile = "StationaryOrMobile";

            /// <summary>
            /// The unique identifier of the 'MobileCodeReaderMlfb'.
            /// </summary>
            public const string MobileCodeReaderMlfb = "MobileCodeReaderMlfb";

            /// <summary>
            /// The unique identifier of the 'MobileCodeReaderCount'.
            /// </summary>
            public const string MobileCodeReaderCount = "MobileCodeReaderCount";

            /// <summary>
            /// The unique identifier of the 'IdentifyDmc'.
            /// </summary>
            public const string IdentifyDmc = "IdentifyDmc";

            /// <summary>
            /// The unique identifier of the 'IdentifyBarcode'.
            /// </summary>
            public const string IdentifyBarcode = "IdentifyBarcode";

            /// <summary>
            /// The unique identifier of the 'IdentifyText'.
            /// </summary>
            public const string IdentifyText = "IdentifyText";

            /// <summary>
            /// The unique identifier of the 'IdentifyCode'.
            /// </summary>
            public const string IdentifyCode = "IdentifyCode";

            /// <summary>
            /// The unique identifier of the 'IdentifyPattern'.
            /// </summary>
            public const string IdentifyPattern = "IdentifyPattern";

            /// <summary>
            /// The unique identifier of the 'CodePointSizeDMC'.
            /// </summary>
            public const string CodePointSizeDmc = "CodePointSizeDmc";

            /// <summary>
            /// The unique identifier of the 'CodeQualityDMC'.
            /// </summary>
            public const string CodeQualityDmc = "CodeQualityDmc";

            /// <summary>
            /// The unique identifier of the 'BarcodeLineSize'.
            /// </summary>
            public const string BarcodeLineSize = "BarcodeLineSize";

            /// <summary>
            /// The unique identifier of the 'CodeQualityBarcode'.
            /// </summary>
            public const string CodeQualityBarcode = "CodeQualityBarcode";

            /// <summary>
            /// The unique identifier of the selected 'TextSize'.
            /// </summary>
            public const string TextSize = "TextSize";

            /// <summary>
            /// The unique identifier of the 'SpecialText'.
            /// </summary>
            public const string SpecialText = "SpecialText";

            /// <summary>
            /// The unique identifier of the 'CodeQualityText'.
            /// </summary>
            public const string CodeQualityText = "CodeQualityText";

            /// <summary>
            /// The unique identifier of the 'SoftwareTextRows'.
            /// </summary>
            public const string SoftwareTextRows = "SoftwareTextRows";

            /// <summary>
            /// The unique identifier of the 'CodePointSizeVerification'.
            /// </summary>
            public const string CodePointSizeVerification = "CodePointSizeVerification";

            /// <summary>
            /// The unique identifier of the 'CodeQualityVerification'.
            /// </summary>
            public const string CodeQualityVerification = "CodeQualityVerification";

            /// <summary>
            /// The unique identifier of the 'SoftwareVerificationRows'.
            /// </summary>
            public const string SoftwareVerificationRows = "SoftwareVerificationRows";

            /// <summary>
            /// The unique identifier of the 'MinStructureSizePatternMatching'.
            /// </summary>
            public const string MinStructureSizePatternMatching = "MinStructureSizePatternMatching";

            /// <summary>
            /// The unique identifier of the 'SoftwarePatternRows'.
            /// </summary>
            public const string SoftwarePatternRows = "SoftwarePatternRows";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // Every input constant of the system page is yielded, in declaration order, and
                // Name is excluded. This gives 21 keys in total.
                get
                {
                    // StationaryOrMobile comes first. Callers that depend on order get the mode
                    // selection ahead of the device keys.
                    yield return StationaryOrMobile;
                    yield return MobileCodeReaderMlfb;
                    yield return MobileCodeReaderCount;
                    yield return IdentifyDmc;
                    yield return IdentifyBarcode;
                    yield return IdentifyText;
                    yield return IdentifyCode;
                    yield return IdentifyPattern;
                    yield return CodePointSizeDmc;
                    yield return CodeQualityDmc;
                    yield return BarcodeLineSize;
                    yield return CodeQualityBarcode;
                    yield return TextSize;
                    yield return SpecialText;
                    yield return CodeQualityText;
                    yield return SoftwareTextRows;
                    yield return CodePointSizeVerification;
                    yield return CodeQualityVerification;
                    yield return SoftwareVerificationRows;
                    yield return MinStructureSizePatternMatching;
                    // SoftwarePatternRows is the last key. A new system-page constant is not
                    // covered by All until it is yielded here.
                    yield return SoftwarePatternRows;
                }
            }
        }
    }
}
