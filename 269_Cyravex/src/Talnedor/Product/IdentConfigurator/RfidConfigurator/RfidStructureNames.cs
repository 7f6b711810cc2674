using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator
{
    /// <summary>
    /// Provides the constants for the configuration tree nodes and properties
    /// </summary>
    public struct RfidStructureNames
    {
        /// <summary>
        /// The unique identifier of the root of the product.
        /// </summary>
        public const string RootName = "RfidConfigurator";

        /// <summary>
        /// All properties available on the properties page.
        /// </summary>
        public struct PropertiesPage
        {
            /// <summary>
            /// The name of the page.
            /// </summary>
            public const string Name = "PropertiesPage";

            /// <summary>
            /// The read distance of the transponder data.
            /// </summary>
            public const string ReadDistance = "ReadDistance";

            /// <summary>
            /// The memory of the transponder in byte.
            /// </summary>
            public const string TransponderMemory = "TransponderMemory";

            /// <summary>
            /// The size of the transponder.
            /// </summary>
            public const string TransponderSize = "TransponderSize";

            /// <summary>
            /// The temperature range in which the transponder operates.
            /// </summary>
            public const string TransponderTemperature = "TransponderTemperature";

            /// <summary>
            /// The selected multitag mode of the transponders.
            /// </summary>
            public const string MultitagMode = "MultitagMode";

            /// <summary>
            /// The explosion zone in which the transponder operates.
            /// </summary>
            public const string ExplosionZone = "ExplosionZone";

            /// <summary>
            /// The explosion zone in which the reader operates.
            /// </summary>
            public const string ReaderExplosionZone = "ReaderExplosionZone";

            /// <summary>
            /// The ID of the system.
            /// </summary>
            public const string System = "System";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // The getter is an iterator, so nothing runs until the sequence is enumerated, and
                // each enumeration yields the same constants again. Callers that enumerate twice
                // get two identical passes, not a cached list.
                get
                {
                    // The page Name is never yielded here, so a loop over All touches only the
                    // property keys, never the page node itself.
                    yield return ReadDistance;
                    yield return TransponderMemory;
                    yield return TransponderSize;
                    yield return TransponderTemperature;
                    yield return MultitagMode;
                    yield return ExplosionZone;
                    yield return ReaderExplosionZone;
                    // This list covers every property constant of this page. A property added to
                    // PropertiesPage is not picked up by callers of All unless it is also yielded
                    // here.
                    yield return System;
                }
            }
        }

        /// <summary>
        /// Constants for the field data page
        /// </summary>
        public struct FieldDataPage
        {
            /// <summary>
            /// The name of the page
            /// </summary>
            public const string Name = "FieldDataPage";

            /// <summary>
            /// The unique identifier of the selected sa option
            /// </summary>
            public const string SaOption = "SaOption";

            /// <summary>
            /// The unique identifier of the selected sg option
            /// </summary>
            public const string SgOption = "SgOption";

            /// <summary>
            /// The unique identifier of the selected Lx option
            /// </summary>
            public const string LxOption = "LxOption";

            /// <summary>
            /// The unique identifier of the selected Ly option
            /// </summary>
            public const string LyOption = "LyOption";

            /// <summary>
            /// The unique identifier of the selected b option
            /// </summary>
            public const string BOption = "BOption";

            /// <summary>
            /// The unique identifier of the selected KRD option
            /// </summary>
            public const string KReadOption = "KRDOption";

            /// <summary>
            /// The unique identifier of the selected T_ByteRD option
            /// </summary>
            public const string TByteReadOption = "t_ByteRDOption";

            /// <summary>
            /// The unique identifier of the selected KWR option
            /// </summary>
            public const string KWriteOption = "KWROption";

            /// <summary>
            /// The unique identifier of the selected T_ByteWR option
            /// </summary>
            public const string TByteWriteOption = "T_ByteWROption";

            /// <summary>
            /// The unique identifier of the selected Block option
            /// </summary>
            public const string BlockOption = "BlockOption";

            /// <summary>
            /// The unique identifier of the selected Memsize option
            /// </summary>
            public const string MemsizeOption = "MemsizeOption";

            /// <summary>
            /// The unique identifier of the selected target
            /// </summary>
            public const string SelectedTarget = "SelectedTarget";

            /// <summary>
            /// The unique identifier of the selected transponder Mlfb.
            /// </summary>
            public const string TransponderMlfb = "FieldDataTransponderMlfb";

            /// <summary>
            /// The unique identifier of the selected reader Mlfb.
            /// </summary>
            public const string ReaderMlfb = "FieldDataReaderMlfb";
            // Result properties.

            /// <summary>
            /// The unique identifier of the result speed.
            /// </summary>
            public const string Speed = "Speed";

            /// <summary>
            /// The unique identifier of the result data volume.
            /// </summary>
            public const string DataVolume = "DataVolume";

            /// <summary>
            /// The unique identifier of the result read data.
            /// </summary>
            public const string ReadData = "ReadData";

            /// <summary>
            /// The unique identifier of the result write data.
            /// </summary>
            public const string WriteData = "WriteData";

            /// <summary>
            /// The unique identifier of the result read speed.
            /// </summary>
            public const string ReadSpeed = "ReadSpeed";

            /// <summary>
            /// The unique identifier of the result write speed.
            /// </summary>
            public const string WriteSpeed = "WriteSpeed";

            /// <summary>
            /// The unique identifier of the result read time.
            /// </summary>
            public const string ProcessingTimeRead = "ProcessingTimeRead";

            /// <summary>
            /// The unique identifier of the result write time.
            /// </summary>
            public const string ProcessingTimeWrite = "ProcessingTimeWrite";

            /// <summary>
            /// The unique identifier of the result n res write.
            /// </summary>
            public const string NResWrite = "NResWrite";

            /// <summary>
            /// The unique identifier of the result v res write.
            /// </summary>
            public const string VResWrite = "VResWrite";

            /// <summary>
            /// The unique identifier of the result n res read.
            /// </summary>
            public const string NResRead = "NResRead";

            /// <summary>
            /// The unique identifier of the result v res read.
            /// </summary>
            public const string VResRead = "VResRead";
        }

        /// <summary>
        /// Constants for the transponder and the reader page
        /// </summary>
        public struct TransponderAndReaderPage
        {
            /// <summary>
            /// The name of the page
            /// </summary>
            public const string Name = "TransponderAndReaderPage";

            /// <summary>
            /// The selected transponder
            /// </summary>
            public const string TransponderMlfb = "TransponderMlfb";

            /// <summary>
            /// The number of transponders
            /// </summary>
            public const string TransponderCount = "TransponderCount";

            /// <summary>
            /// The accessory rows of the transponders
            /// </summary>
            public const string TransponderAccessoryRows = "TransponderAccessoryRows";

            /// <summary>
            /// The selected reader
            /// </summary>
            public const string ReaderMlfb = "ReaderMlfb";

            /// <summary>
            /// The number of readers
            /// </summary>
            public const string ReaderCount = "ReaderCount";

            /// <summary>
            /// The accessory rows of the reader
            /// </summary>
            public const string ReaderAccessoryRows = "ReaderAccessoryRows";

            /// <summary>
            /// The number of the extension unit Mlfb
            /// </summary>
            public const string ReaderExtensionUnits = "ExtensionUnit";

            /// <summary>
            /// The selected antenna
            /// </summary>
            public const string AntennaMlfb = "AntennaMlfb";

            /// <summary>
            /// The number of the antennas
            /// </summary>
            public const string AntennaCount = "AntennaCount";

            /// <summary>
            /// The selected optional antenna
            /// </summary>
            public const string OptionalAntennaMlfb = "OptionalAntennaMlfb";

            /// <summary>
            /// The accessory rows of the antennas
            /// </summary>
            public const string AntennaAccessoryRows = "AntennaAccessoryRows";

            /// <summary>
            /// The cable length of the antenna
            /// </summary>
            public const string AntennaCable = "AntennaCable";

            /// <summary>
            /// The minimal read distance in mm of the transponder antenna combination.
            /// </summary>
            public const string MinReadDistanceMillimeter = "MinReadDistanceMillimeter";

            /// <summary>
            /// The maximal read distance in mm of the transponder antenna combination.
            /// </summary>
            public const string MaxReadDistanceMillimeter = "MaxReadDistanceMillimeter";

            /// <summary>
            /// The maximal read distance in m of the transponder antenna combination.
            /// </summary>
            public const string MaxReadDistanceMeter = "MaxReadDistanceMeter";

            /// <summary>
            /// The conflict of the minimal read distance of the transponder antenna combination.
            /// </summary>
            public const string MinReadDistanceConflict = "MinReadDistanceConflict";

            /// <summary>
            /// The selected handheld antenna
            /// </summary>
            public const string HandheldAntennaMlfb = "HandheldAntennaMlfb";

            /// <summary>
            /// The cable length of the handheld antenna
            /// </summary>
            public const string HandheldAntennaCableRows = "HandheldAntennaCableRows";

            /// <summary>
            /// The accessory rows of the handheld reader
            /// </summary>
            public const string HandheldReaderAccessoryRows = "HandheldReaderAccessoryRows";

            /// <summary>
            /// The quantity of the selected transponder 
            /// </summary>
            public const string IdentTransponderDevice = "IdentTransponderDevice";

            /// <summary>
            /// True, if handheld reader should be enabled.
            /// </summary>
            public const string EnableHandheldReader = "EnableHandheldReader";

            /// <summary>
            /// The antenna head modules of the handheld reader.
            /// </summary>
            public const string HandheldReaderHeadModulesRows = "HandheldReaderHeadModulesRows";
        }
    }
}
