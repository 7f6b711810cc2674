/*
 * Maps named options of the user-selection model graph onto typed accessors. Each getter passes a
 * fixed page name and option key to UserSelectionStructureHelper, which returns the option wrapper
 * of the matching kind: string, int, double, bool, list or a whole page. Options are spread over
 * TransponderAndReaderPage, FieldDataPage and PropertiesPage. The helper holds no state, so each
 * call looks the option up again in the graph it is given. Three iterators at the end list the
 * option keys of TransponderAndReaderPage grouped for handheld readers, readers and transponders.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper
{
    internal static class RfidStructureHelper
    {
        #region Task Parameters

        /// <summary>
        /// Most keys read on TransponderAndReaderPage are also returned by one of the three
        /// GetTransponderAndReaderOptionsFor iterators below, so renaming a key means changing it
        /// in both places.
        /// </summary>
        public static UserSelectionConfiguratorList GetAntennaAccessoryList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "TransponderAndReaderPage", "AntennaAccessoryRows");
        }

        public static UserSelectionConfiguratorOptionalString GetAntennaCableOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "AntennaCable");
        }

        public static UserSelectionConfiguratorOptionalInt GetAntennaCountOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "TransponderAndReaderPage", "AntennaCount");
        }
        
        public static UserSelectionConfiguratorOptionalString GetAntennaMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "AntennaMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetOptionalAntennaMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "OptionalAntennaMlfb");
        }

        /// <summary>
        /// Unlike most getters for FieldDataPage, this one is not an extension method, so it has to
        /// be called as RfidStructureHelper.GetBOption(model) rather than model.GetBOption().
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetBOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "BOption");
        }

        /// <summary>
        /// Marked with this, so it can be called directly on any IGraph as
        /// model.GetDataVolumeOption(); the same holds for every getter whose parameter carries
        /// this.
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetDataVolumeOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "DataVolume");
        }

        /// <summary>
        /// The key read is SelectedTarget, not one matching the method name, so search for that key
        /// when tracing where the value is set.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetGivenDataOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "FieldDataPage", "SelectedTarget");
        }

        public static UserSelectionConfiguratorOptionalString GetHandheldAntennaCableList(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "HandheldAntennaCableRows");
        }

        public static UserSelectionConfiguratorOptionalString GetHandheldAntennaMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "HandheldAntennaMlfb");
        }

        public static UserSelectionConfiguratorList GetHandheldReaderAccessoryList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "TransponderAndReaderPage", "HandheldReaderAccessoryRows");
        }

        /// <summary>
        /// Unlike the getters, this writes: it sets the EnableHandheldReader bool option in the
        /// passed graph to true and returns the value of that assignment, which is true.
        /// </summary>
        public static bool EnableHandheldReader(IGraph model) =>
            UserSelectionStructureHelper.GetBoolOnPage(model, "TransponderAndReaderPage", "EnableHandheldReader").Value = true;

        /// <summary>
        /// Reads the same option that EnableHandheldReader sets, without changing it, and reports
        /// whether its value equals true.
        /// </summary>
        public static bool IsHandheldReaderEnabled(IGraph model) =>
            UserSelectionStructureHelper.GetBoolOnPage(model, "TransponderAndReaderPage", "EnableHandheldReader").ValueIsEqualTo(true);

        public static UserSelectionConfiguratorList GetHandheldReaderHeadModulesRows(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "TransponderAndReaderPage", "HandheldReaderHeadModulesRows");
        }

        public static UserSelectionConfiguratorOptionalString GetIdentTransponderDeviceOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "IdentTransponderDevice");
        }

        /// <summary>
        /// Keys on FieldDataPage are short codes such as KRDOption and KWROption and are passed as
        /// they stand, so the key cannot be derived from the method name.
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetKReadOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "KRDOption");
        }

        public static UserSelectionConfiguratorOptionalDouble GetKWriteOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "KWROption");
        }

        public static UserSelectionConfiguratorOptionalInt GetLxOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "FieldDataPage", "LxOption");
        }

        /// <summary>
        /// Unlike GetLxOption above, this is not an extension method, although both read int
        /// options from FieldDataPage.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetLyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "FieldDataPage", "LyOption");
        }
        
        /// <summary>
        /// The metre and millimetre distances are two separate int options; nothing here converts
        /// between them, so reading one says nothing about the other.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetMaxReadDistanceMeterOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "TransponderAndReaderPage", "MaxReadDistanceMeter");
        }

        public static UserSelectionConfiguratorOptionalInt GetMaxReadDistanceMillimeterOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "TransponderAndReaderPage", "MaxReadDistanceMillimeter");
        }

        public static UserSelectionConfiguratorOptionalInt GetMemsizeOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "FieldDataPage", "MemsizeOption");
        }
        /// <summary>
        /// This key and the minimum and maximum read-distance keys are on TransponderAndReaderPage
        /// but are in none of the three key groups below.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetMinReadDistanceConflictOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "MinReadDistanceConflict");
        }

        public static UserSelectionConfiguratorOptionalInt GetMinReadDistanceMillimeterOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "TransponderAndReaderPage", "MinReadDistanceMillimeter");
        }
        
        /// <summary>
        /// PropertiesPage options such as this one, ReadDistance, System and the transponder
        /// properties are read from a different page than the detailed reader and antenna options.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetMultitagModeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "PropertiesPage", "MultitagMode");
        }
        
        /// <summary>
        /// The key is NResRead with a capital N, even though the method name starts with a
        /// lowercase n; the same applies to NResWrite, VResRead and VResWrite.
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetnResReadOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "NResRead");
        }

        public static UserSelectionConfiguratorOptionalDouble GetnResWriteOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "NResWrite");
        }

        /// <summary>
        /// Accepts any page name and returns the whole page composition rather than one option, so
        /// a caller can reach pages or options that have no getter here.
        /// </summary>
        public static UserSelectionConfiguratorComposition GetPage(IGraph model, string pageName)
        {
            return UserSelectionStructureHelper.GetPage(model, pageName);
        }

        public static UserSelectionConfiguratorOptionalDouble GetProcessingTimeReadOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "ProcessingTimeRead");
        }

        public static UserSelectionConfiguratorOptionalDouble GetProcessingTimeWriteOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "ProcessingTimeWrite");
        }

        public static UserSelectionConfiguratorOptionalDouble GetReadDataOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "ReadData");
        }

        public static UserSelectionConfiguratorOptionalInt GetReadDistanceOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "PropertiesPage", "ReadDistance");
        }

        public static UserSelectionConfiguratorList GetReaderAccessoryList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "TransponderAndReaderPage", "ReaderAccessoryRows");
        }

        /// <summary>
        /// Reads the option keyed ExtensionUnit, which is also one of the names returned by
        /// GetTransponderAndReaderOptionsForReaders.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetReaderExtensionUnitOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "ExtensionUnit");
        }

        public static UserSelectionConfiguratorOptionalInt GetReaderCountOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "TransponderAndReaderPage", "ReaderCount");
        }

        /// <summary>
        /// Reader and transponder explosion-zone flags are separate bool options on PropertiesPage:
        /// ReaderExplosionZone here and ExplosionZone for the transponder.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetReaderExZoneOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "PropertiesPage", "ReaderExplosionZone");
        }
        public static UserSelectionConfiguratorOptionalString GetReaderMlfbOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "ReaderMlfb");
        }

        public static UserSelectionConfiguratorOptionalDouble GetReadSpeedOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "ReadSpeed");
        }

        public static UserSelectionConfiguratorOptionalString GetSaOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "FieldDataPage", "SaOption");
        }

        /// <summary>
        /// The reader and transponder chosen on FieldDataPage are stored under their own keys,
        /// FieldDataReaderMlfb and FieldDataTransponderMlfb, apart from ReaderMlfb and
        /// TransponderMlfb on TransponderAndReaderPage.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetSelectedReaderOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "FieldDataPage", "FieldDataReaderMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetSelectedTransponderOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "FieldDataPage", "FieldDataTransponderMlfb");
        }

        public static UserSelectionConfiguratorOptionalInt GetSgOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "FieldDataPage", "SgOption");
        }

        public static UserSelectionConfiguratorOptionalDouble GetSpeedOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "Speed");
        }
        
        public static UserSelectionConfiguratorOptionalString GetSystemOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PropertiesPage", "System");
        }

        /// <summary>
        /// The read and write keys differ in the case of their first letter, t_ByteRDOption and
        /// T_ByteWROption, so each key must be copied exactly rather than built from the other.
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetTbyteReadOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "t_ByteRDOption");
        }

        public static UserSelectionConfiguratorOptionalDouble GetTbyteWriteOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "T_ByteWROption");
        }

        public static UserSelectionConfiguratorList GetTransponderAccessoryList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "TransponderAndReaderPage", "TransponderAccessoryRows");
        }

        /// <summary>
        /// A lazy iterator: each enumeration yields the same five keys in this order, and nothing
        /// runs until a caller enumerates it. These keys match the handheld getters above.
        /// </summary>
        public static IEnumerable<string> GetTransponderAndReaderOptionsForHandHeldReaders()
        {
            yield return "EnableHandheldReader";
            yield return "HandheldReaderHeadModulesRows";
            yield return "HandheldAntennaMlfb";
            yield return "HandheldAntennaCableRows";
            yield return "HandheldReaderAccessoryRows";
        }

        /// <summary>
        /// Yields the ten reader and antenna keys in a fixed order; the minimum and maximum
        /// read-distance keys on the same page are not among them.
        /// </summary>
        public static IEnumerable<string> GetTransponderAndReaderOptionsForReaders()
        {
            yield return "ReaderMlfb";
            yield return "ReaderCount";
            yield return "ReaderAccessoryRows";
            yield return "ExtensionUnit";
            yield return "AntennaMlfb";
            yield return "AntennaCount";
            yield return "OptionalAntennaMlfb";
            yield return "AntennaCable";
            yield return "AntennaAccessoryRows";
            yield return "IdentTransponderDevice";
        }

        /// <summary>
        /// Yields the three transponder keys; together with the two groups above it covers the keys
        /// used by the TransponderAndReaderPage getters, apart from the read-distance ones.
        /// </summary>
        public static IEnumerable<string> GetTransponderAndReaderOptionsForTransponder()
        {
            yield return "TransponderMlfb";
            yield return "TransponderCount";
            yield return "TransponderAccessoryRows";
        }

        public static UserSelectionConfiguratorOptionalInt GetTransponderCountOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "TransponderAndReaderPage", "TransponderCount");
        }

        public static UserSelectionConfiguratorOptionalBool GetTransponderExZoneOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "PropertiesPage", "ExplosionZone");
        }

        /// <summary>
        /// TransponderMemory on PropertiesPage is a separate option from MemsizeOption on
        /// FieldDataPage; the two are read independently.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetTransponderMemoryOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "PropertiesPage", "TransponderMemory");
        }

        public static UserSelectionConfiguratorOptionalString GetTransponderMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "TransponderAndReaderPage", "TransponderMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetTransponderSizeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PropertiesPage", "TransponderSize");
        }

        public static UserSelectionConfiguratorOptionalString GetTransponderTemperatureOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PropertiesPage", "TransponderTemperature");
        }

        public static UserSelectionConfiguratorOptionalDouble GetvResReadOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "VResRead");
        }

        public static UserSelectionConfiguratorOptionalDouble GetvResWriteOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "VResWrite");
        }

        /// <summary>
        /// The read and write getters on FieldDataPage come in pairs, such as ReadData and
        /// WriteData or ReadSpeed and WriteSpeed, each pair being two separate double options.
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetWriteDataOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "WriteData");
        }

        public static UserSelectionConfiguratorOptionalDouble GetWriteSpeedOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "FieldDataPage", "WriteSpeed");
        }

        #endregion
    }
}
