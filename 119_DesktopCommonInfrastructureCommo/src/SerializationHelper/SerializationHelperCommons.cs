using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.PlugIn.SerializationHelper;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.Commons.SerializationHelper
{
    /// <summary>
    /// Hilfsklasse, um von den entsprechenden Workflows direkt aus und in SharedReadOnly- und MLFBConfigurationContainers
    /// Werte zu lesen und zu schreiben.
    /// </summary>
    public static class SerializationHelperCommons
    {
        // Gemeinsame Bring-Item-keys und Werte für die Comfort-Applikation.

        #region Fields

        private const string FormatSpecifierDouble = "G17";

        /// <summary>
        /// A SZDouble is stored as two entries, key + "_Val" and key + "_Sig"; e.g. key "Speed"
        /// gives "Speed_Val" and "Speed_Sig". Changing these suffixes makes existing stored values
        /// unreadable.
        /// </summary>
        private const string KeyExtSzDoubleValue = "_Val";
        private const string KeyExtSzDoubleSigDigits = "_Sig";
        /// <summary>
        /// The user unit of a NumericInputValue is stored as an enum under key + "_UUId", so it
        /// also gets key + "_UUId_Str" from StoreEnum.
        /// </summary>
        private const string KeyExtNumericInputValueUserUnitId = "_UUId";
        /// <summary>
        /// Enums are stored twice: as an int under the key and as their name under key + "_Str", so
        /// a restore can fall back to the name when the int is missing or unparsable.
        /// </summary>
        private const string KeyExtEnumString = "_Str";

        /// <summary>
        /// String that represents None in context of BU, Sensor, Mounting dimension.
        /// </summary>
        public const string None = "NONE";
        #endregion Fields

        #region generic Value handling---------------------------------------------------------
        /// <summary>
        /// Löscht ein Element im Graph-Container anhand des zugehörigen key
        /// </summary>
        /// <param name="graphPropertyContainer">Graph-Container</param>
        /// <param name="key">Name, unter der das Element im Graph-Container gesucht wird</param>
        static void DeleteValue(IPropertyContainer graphPropertyContainer, string key)
        {
            // Every public Store, Restore and Delete method silently ignores a null container or a
            // null or empty key instead of throwing; callers cannot tell a skipped write from a
            // done one.
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            graphPropertyContainer.RemoveProperty(key);
        }

        #endregion generic Value handling------------------------------------------------------

        #region Bool Handling

        /// <summary>
        /// Speichert einen Bool-Wert in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreBool(this IPropertyContainer graphPropertyContainer, string key, bool value)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // bool.ToString gives "True" or "False"; bool.TryParse in RestoreBool accepts these
            // case-insensitively, so the round trip holds.
            graphPropertyContainer.SetProperty(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Extrahiert einen Bool-Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null</returns>
        public static bool? RestoreBool(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            bool? result = null;
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return result;
            }

            // A missing key, an empty text or any text other than true/false yields null, not
            // false.
            if (bool.TryParse(graphPropertyContainer.GetProperty(key), out bool rB))
            {
                result = rB;
            }

            return result;
        }
        /// <summary>
        /// Löscht einen Bool-Wert aus einem prperty container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert gelöscht werden soll.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        public static void DeleteBool(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            DeleteValue(graphPropertyContainer, key);
        }

        #endregion Bool Handling

        #region Int Handling

        /// <summary>
        /// Speichert einen Int-Wert in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreInt(this IPropertyContainer graphPropertyContainer, string key, int value)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            graphPropertyContainer.SetProperty(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Extrahiert einen Int-Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null</returns>
        public static int? RestoreInt(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            int? result = null;
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return result;
            }

            // Invariant culture keeps the stored text independent of the user's regional settings;
            // values outside the int range fail to parse and give null.
            if (int.TryParse(graphPropertyContainer.GetProperty(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int rI))
            {
                result = rI;
            }

            return result;
        }

        /// <summary>
        /// Löscht einen Int-Wert aus einem prperty container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert gelöscht werden soll.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        public static void DeleteInt(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            DeleteValue(graphPropertyContainer, key);
        }

        #endregion Int Handling

        #region Double handling (remarks: Storage method is different from SZ-Double)

        /// <summary>
        /// Speichert einen Wert in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreDouble(this IPropertyContainer graphPropertyContainer, string key, double value)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // "G17" writes enough digits for the double to parse back to the identical bit
            // pattern; a shorter format could lose the last digits, e.g. 0.1 is written as
            // 0.10000000000000001.
            graphPropertyContainer.SetProperty(key, value.ToString(FormatSpecifierDouble, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Extrahiert einen Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null</returns>
        public static double? RestoreDouble(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            double? result = null;
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return result;
            }

            // NumberStyles.Float accepts the exponent form that G17 produces for very large or
            // small values, e.g. "1.0000000000000001E-20".
            if (double.TryParse(graphPropertyContainer.GetProperty(key), NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleVal))
            {
                result = doubleVal;
            }

            return result;
        }

        /// <summary>
        /// Löscht einen Double-Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert gelöscht werden soll.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        public static void DeleteDouble(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            DeleteValue(graphPropertyContainer, key);
        }

        #endregion double handling (remarks: Storage method is different from SZ-Double)

        #region string handling

        /// <summary>
        /// Speichert einen String in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der String abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde String.</param>
        public static void StoreString(this IPropertyContainer graphPropertyContainer, string key, string value)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // A null value is passed to SetProperty as is; how the container handles it depends on
            // its implementation.
            graphPropertyContainer.SetProperty(key, value);
        }

        /// <summary>
        /// Extrahiert einen String aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der String extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der String abgelegt wurde.</param>
        /// <returns>Der String, falls einer unter dem Schlüssel gefunden wurde, ansonsten null.</returns>
        public static string RestoreString(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return null;
            }
            else
            {
                return graphPropertyContainer.GetProperty(key);
            }
        }

        /// <summary>
        /// Loescht einen String aus einem Property-Container
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der String geloescht wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der String gefunden wird.</param>
        public static void DeleteString(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }
            DeleteValue(graphPropertyContainer, key);
        }

        #endregion string handling

        #region SZDouble Handling

        /// <summary>
        /// Speichert einen SZDouble-Wert in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreSZDouble(this IPropertyContainer graphPropertyContainer, string key, SZDouble value)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }
            // Value and significant digits go into separate entries so each can use the plain
            // double and int storage.
            string rKeyValue = key + KeyExtSzDoubleValue;
            string rKeySigD = key + KeyExtSzDoubleSigDigits;

            StoreDouble(graphPropertyContainer, rKeyValue, value.Value);
            StoreInt(graphPropertyContainer, rKeySigD, value.SigDigits);

        }

        /// <summary>
        /// Extrahiert einen SZDouble-Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null</returns>
        public static SZDouble? RestoreSZDouble(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return null;
            }

            string rKeyValue = key + KeyExtSzDoubleValue;
            string rKeySigD = key + KeyExtSzDoubleSigDigits;

            double? rValue = RestoreDouble(graphPropertyContainer, rKeyValue);
            int? rSigD = RestoreInt(graphPropertyContainer, rKeySigD);

            // Both parts must be present and parsable; if either entry is missing the whole value
            // is treated as absent.
            if (rValue == null || rSigD == null)
            {
                return null;
            }

            // The int is narrowed to byte without a range check, so a stored digit count outside 0
            // to 255 wraps around.
            return new SZDouble((double)rValue, (Byte)rSigD);
        }

        /// <summary>
        /// Löscht einen SZDouble-Wert aus einem prperty container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert gelöscht werden soll.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        public static void DeleteSZDouble(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            string rKeyValue = key + KeyExtSzDoubleValue;
            string rKeySigD = key + KeyExtSzDoubleSigDigits;

            DeleteValue(graphPropertyContainer, rKeyValue);
            DeleteValue(graphPropertyContainer, rKeySigD);
        }

        #endregion SZDouble Handling

        #region NumericInputValue Handling

        /// <summary>
        /// Speichert einen NumericInputValue-Wert in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreNumericInputValue(this IPropertyContainer graphPropertyContainer, string key, NumericInputValue value)
        {
            // Nothing is stored, not even the unit, when the value has no DomainValue; any earlier
            // stored entries under the key stay unchanged.
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key) || value?.DomainValue.HasValue != true)
            {
                return;
            }

            StoreSZDouble(graphPropertyContainer, key, value.DomainValue.Value);

            var stepKeyUsrVal = string.Concat(key, KeyExtNumericInputValueUserUnitId);
            StoreEnum(graphPropertyContainer, stepKeyUsrVal, value.UserUnitId);
        }
        /// <summary>
        /// Speichert einen NumericInputValue-Wert in einen property container unabhaengig von ValueDomain
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreNumericInputValueWaInFarigh(this IPropertyContainer graphPropertyContainer, string key, NumericInputValue value)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key) || value == null)
            {
                return;
            }

            // Unlike StoreNumericInputValue, the unit is stored even when DomainValue is null, so
            // a later restore returns an object with a unit but no value.
            if(value.DomainValue != null)
            {
                StoreSZDouble(graphPropertyContainer, key, value.DomainValue.Value); 
            }
            else
            {
                DeleteSZDouble(graphPropertyContainer, key);
            }

            var stepKeyUsrVal = key + KeyExtNumericInputValueUserUnitId;
            StoreEnum(graphPropertyContainer, stepKeyUsrVal, value.UserUnitId);
        }

        /// <summary>
        /// Extrahiert einen NumericInputValue-Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <param name="unitGroupId">Die Id der UmraGruppe für den NumericInputValue</param>
        /// <param name="minVal">minVal des NumericInputValue</param>
        /// <param name="maxVal">maxVal des NumericInputValue</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null</returns>
        public static NumericInputValue RestoreNumericInputValue(this IReadOnlyPropertyContainer graphPropertyContainer, string key, UnitGroupId unitGroupId, double? minVal, double? maxVal)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return null;
            }

            // A missing domain value does not abort the restore; only a missing unit makes the
            // result null.
            var domainValue = RestoreSZDouble(graphPropertyContainer, key);

            var stepKey = key + KeyExtNumericInputValueUserUnitId;
            var unitId = RestoreEnum<UnitId>(graphPropertyContainer, stepKey);

            if (unitId == null)
            {
                return null;
            }

            return new NumericInputValue(domainValue, (UnitId)unitId, unitGroupId, minVal, maxVal, isReadOnly: false);
        }

        /// <summary>
        /// Löscht einen NumericInputValue-Wert aus einem prperty container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert gelöscht werden soll.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        public static void DeleteNumericInputValue(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            var stepKey = key + KeyExtNumericInputValueUserUnitId;

            // Removes key + "_Val", key + "_Sig", key + "_UUId" and key + "_UUId_Str".
            DeleteSZDouble(graphPropertyContainer, key);
            DeleteEnum(graphPropertyContainer, stepKey);
        }

        #endregion NumericInputValue Handling

        #region Enumeration Handling

        /// <summary>
        /// Speichert einen ENUM-Wert in einen property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Der abzuspeichernde Wert.</param>
        public static void StoreEnum<T>(this IPropertyContainer graphPropertyContainer, string key, T value) where T : struct, Enum
        {
            // The Enum constraint already guarantees this; the check only matters if the
            // constraint is ever relaxed.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // Convert.ToInt32 throws OverflowException for enums with a long or ulong underlying
            // type whose value exceeds the int range.
            int valInt = Convert.ToInt32(value);
            StoreInt(graphPropertyContainer, key, valInt);
            string valStrPropKey = key + KeyExtEnumString;
            // The name is stored alongside the number so values survive renumbering of the enum
            // members.
            StoreString(graphPropertyContainer, valStrPropKey, value.ToString());
        }

        /// <summary>
        /// Extrahiert einen ENUM-Wert aus einem property container.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null</returns>
        public static T? RestoreEnum<T>(this IReadOnlyPropertyContainer graphPropertyContainer, string key) where T : struct, Enum
        {
            T? result = null;

            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return null;
            }

            int? v = RestoreInt(graphPropertyContainer, key);

            if (v != null)
            {
                // Enum.Parse accepts any integer, even one with no defined member, so an unknown
                // number becomes an undefined enum value and the name fallback is skipped.
                result = (T)Enum.Parse(typeof(T), v.Value.ToString());
            }

            // Analyse auf string, falls kein gültiger int gefunden wurde
            if (result == null)
            {
                string valStrKey = key + KeyExtEnumString;
                string? valStr = RestoreString(graphPropertyContainer, valStrKey);
                if (!string.IsNullOrEmpty(valStr))
                {
                    foreach (T v2 in Enum.GetValues(typeof(T)))
                    {
                        // The name comparison ignores case and surrounding whitespace in the
                        // stored text.
                        if (string.Compare(v2.ToString(), valStr.Trim(), true) == 0)
                        {
                            result = v2;

                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Löscht einen Integer-Wert aus einem Property-Container
        /// </summary>
        /// <param name="graphPropertyContainer">Der containere aus dem der int geloescht werden soll</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgelegt wurde.</param>
        public static void DeleteEnum(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            string strKeyString = key + KeyExtEnumString;
            DeleteInt(graphPropertyContainer, key);
            DeleteString(graphPropertyContainer, strKeyString);
        }

        #endregion Enumeration Handling

        #region List Handling

        /// <summary>
        /// Speichert eine List of T XML-serialisiert in einen property container. Achtung: Nur verwenden, wenn List<T> verträglich
        /// serialisierbar ist, z.B. list of string oder list of simple classes.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der String abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Die abzuspeichernde Liste.</param>
        public static void StoreList<T>(this IPropertyContainer graphPropertyContainer, string key, IEnumerable<T> value)
        {
            string valueSer;
            // The XML is written on one line without indentation so it fits into a single property
            // value.
            var xsSubmit = new XmlWriterSettings { Indent = false, NewLineChars = string.Empty, NewLineHandling = NewLineHandling.None, NamespaceHandling = NamespaceHandling.OmitDuplicates };
            using (StringWriter sww = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sww, xsSubmit))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(List<T>));
                    // The value is copied into a List<T> because the serializer is built for
                    // List<T>; RestoreList must use the same type to read it back.
                    ser.Serialize(writer, value.ToList());
                    // The StringWriter is read while the XmlWriter is still open; the
                    // XmlSerializer flushes its output at the end of Serialize, so the text is
                    // complete at this point.
                    valueSer = sww.ToString(); // Das ist der gewünschte XML-String, der gespeichert wird
                }
            }

            StoreString(graphPropertyContainer, key, valueSer);
        }

        /// <summary>
        /// Speichert eine List of T Json-serialisiert in einen property container. Achtung: Nur verwenden, wenn List<T> verträglich
        /// serialisierbar ist, z.B. list of string oder list of simple classes.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container in den der String abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="value">Die abzuspeichernde Liste.</param>
        public static void StoreListJson<T>(this IPropertyContainer graphPropertyContainer, string key, IEnumerable<T> value)
        {
            // Null settings mean Json.NET defaults; StoreListJson and RestoreListJson must keep
            // matching settings so the lists round-trip.
            JsonSerializerSettings? settings = null;

            string valueSer = JsonConvert.SerializeObject(value, settings);

            StoreString(graphPropertyContainer, key, valueSer);
        }


        /// <summary>
        /// Extrahiert eine List of T XML-serialisiert aus einem property container.  Achtung: Nur verwenden, wenn List<T> verträglich
        /// serialisierbar ist, z.B. list of string oder list of simple classes.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der String extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der String abgelegt wurde.</param>
        /// <returns>Die Liste, falls eine unter dem Schlüssel gefunden wurde, ansonsten eine leere Liste.</returns>
        public static List<T> RestoreList<T>(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            // Unlike the other Restore methods, there is no null check on the container or key
            // here.
            var valueSer = graphPropertyContainer.GetProperty(key);
            List<T>? valueDe = new List<T>();
            // A missing or empty entry gives an empty list, not null.
            if (!string.IsNullOrEmpty(valueSer))
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<T>));

                using (StringReader rdr = new StringReader(valueSer))
                {
                    // The result can still be null if the deserialized object is not a List<T>;
                    // malformed XML throws InvalidOperationException.
                    valueDe = ser.Deserialize(rdr) as List<T>;
                }
            }
            return valueDe;
        }

        /// <summary>
        /// Extrahiert eine List of T Json-serialisiert aus einem property container.  Achtung: Nur verwenden, wenn List<T> verträglich
        /// serialisierbar ist, z.B. list of string oder list of simple classes.
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der String extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der String abgelegt wurde.</param>
        /// <returns>Die Liste, falls eine unter dem Schlüssel gefunden wurde, ansonsten eine leere Liste.</returns>
        public static List<T> RestoreListJson<T>(this IReadOnlyPropertyContainer graphPropertyContainer, string key)
        {
            var valueSer = graphPropertyContainer.GetProperty(key);
            List<T>? valueDe = new List<T>();
            if (!string.IsNullOrEmpty(valueSer))
            {
                JsonSerializerSettings? settings = null;

                // Malformed JSON throws; the JSON text "null" makes the result null despite the
                // empty-list default.
                valueDe = JsonConvert.DeserializeObject<List<T>>(valueSer, settings);
            }

            return valueDe;
        }

        /// <summary>
        /// Löscht eine List of T aus einem Property-Container
        /// </summary>
        /// <param name="graphPropertyContainer">Der container aus dem der String geloescht wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der String gefunden wird.</param>
        public static void DeleteList(this IPropertyContainer graphPropertyContainer, string key)
        {
            if (graphPropertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }
            DeleteString(graphPropertyContainer, key);
        }

        #endregion List Handling

        #region DateTime Handling
        /// <summary>
        /// Speichert einen DateTime-Wert in einen property container.
        /// </summary>
        /// <param name="propertyContainer">Der container in den der Wert abgespeichert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem abgespeichert wird.</param>
        /// <param name="dateTime">Der abzuspeichernde DateTime-Wert.</param>
        public static void StoreDateTime(this IPropertyContainer propertyContainer, string key, DateTime dateTime)
        {
            if (propertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // ToBinary keeps the DateTimeKind together with the ticks, so FromBinary restores
            // Local, Utc or Unspecified as it was; a Local value is converted to the current time
            // zone on restore.
            long val = dateTime.ToBinary();

            propertyContainer.SetProperty(key, Convert.ToString(val, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Extrahiert einen DateTime-Wert aus einem property container.
        /// </summary>
        /// <param name="propertyContainer">Der container aus dem der Wert extrahiert wird.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        /// <returns>Der Wert, falls einer unter dem Schlüssel gefunden wurde, ansonsten null.</returns>
        public static DateTime? RestoreDateTime(this IReadOnlyPropertyContainer propertyContainer, string key)
        {
            if (propertyContainer == null || string.IsNullOrEmpty(key))
            {
                return null;
            }

            if (long.TryParse(propertyContainer.GetProperty(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out long val))
            {
                return DateTime.FromBinary(val);
            }

            return null;
        }

        /// <summary>
        /// Löscht einen DateTime-Wert aus einem prperty container.
        /// </summary>
        /// <param name="propertyContainer">Der container aus dem der Wert gelöscht werden soll.</param>
        /// <param name="key">Der Schlüssel, unter dem der Wert abgespeichert wurde.</param>
        public static void DeleteDateTime(this IPropertyContainer propertyContainer, string key)
        {
            if (propertyContainer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            DeleteValue(propertyContainer, key);
        }
        #endregion DateTime Handling

        #region Serialization
        /// <summary>
        /// Deserialisiert einen XML-Serialisierten String zu einem angegebenen Datentyp
        /// </summary>
        /// <typeparam name="T">Der Datentyp in den der serialisierte Wert zurück deserialisiert werden soll.</typeparam>
        /// <param name="serializedValue">Der XML-Serialisierte String.</param>
        /// <returns>Eine Instanz des Datentyp T.</returns>
        public static T DeserializeData<T>(this string serializedValue) where T : class, new()
        {
            // An empty or null input gives a new default instance instead of null.
            if (string.IsNullOrEmpty(serializedValue))
            {
                return new T();
            }

            XmlSerializer ser = new XmlSerializer(typeof(T));

            using (StringReader rdr = new StringReader(serializedValue))
            {
                // Returns null when the deserialized object is not a T; malformed XML throws
                // InvalidOperationException.
                return ser.Deserialize(rdr) as T;
            }
        }

        /// <summary>
        /// XML-seriailisiert eine Instanz entlang des angegebenen Datentyp.
        /// </summary>
        /// <typeparam name="T">Der Datentyp, der XML-Serialisiert werden soll.</typeparam>
        /// <param name="data">Die zu serialisierende Instanz.</param>
        /// <returns>Die XML-Serialisierte Instanz als String.</returns>
        public static string SerializeData<T>(this T data) where T : class
        {
            string serData;
            var xsSubmit = new XmlWriterSettings { Indent = false, NewLineChars = string.Empty, NewLineHandling = NewLineHandling.None, NamespaceHandling = NamespaceHandling.OmitDuplicates };
            using (StringWriter writerDamnIt = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(writerDamnIt, xsSubmit))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    ser.Serialize(writer, data);
                    // The writer is read before Close; as in StoreList, Serialize has already
                    // flushed the complete document.
                    serData = writerDamnIt.ToString();
                    writer.Close();
                }
            }
            return serData;
        }


        /// <summary>
        /// Stores a string value in the property container or deletes the entry if the string is empty or null.
        /// </summary>
        /// <param name="container">Target property container.</param>
        /// <param name="key">Key under which the value is stored.</param>
        /// <param name="value">String value to store or delete if empty or null.</param>
        public static void StoreOrDeleteString(this IPropertyContainer container, string key, string value)
        {
            // Only a null key is checked here; an empty key falls through to StoreString or
            // DeleteString, which ignore it.
            if (container == null || key == null)
            {
                return;
            }

            // An empty string is treated like null and removes the entry, so an empty value cannot
            // be stored with this method.
            if (!string.IsNullOrEmpty(value))
            {
                SerializationHelperCommons.StoreString(container, key, value);
            }
            else
            {
                SerializationHelperCommons.DeleteString(container, key);
            }
        }

        /// <summary>
        /// Stores a nullable enum value in the property container or deletes the entry if the value is null.
        /// </summary>
        /// <typeparam name="TEnum">Enum type.</typeparam>
        /// <param name="container">Target property container.</param>
        /// <param name="key">Key under which the value is stored.</param>
        /// <param name="value">Nullable enum value to store or delete.</param>
        public static void StoreOrDeleteNullableEnum<TEnum>(this IPropertyContainer container, string key, TEnum? value)
            where TEnum : struct, Enum
        {
            if (container == null || key == null)
            {
                return;
            }

            if (value.HasValue)
            {
                SerializationHelperCommons.StoreEnum(container, key, value.Value);
            }
            else
            {
                SerializationHelperCommons.DeleteEnum(container, key);
            }
        }

        /// <summary>
        /// Stores a nullable SZDouble value in the property container or deletes the entry if the value is null.
        /// </summary>
        /// <param name="container">Target property container.</param>
        /// <param name="key">Key under which the value is stored.</param>
        /// <param name="value">Nullable SZDouble value to store or delete.</param>
        public static void StoreOrDeleteNullableSZDouble(this IPropertyContainer container, string key, SZDouble? value)
        {
            if (container == null || key == null)
            {
                return;
            }

            if (value.HasValue)
            {
                SerializationHelperCommons.StoreSZDouble(container, key, value.Value);
            }
            else
            {
                SerializationHelperCommons.DeleteSZDouble(container, key);
            }
        }


        /// <summary>
        /// Stores the EnumStr text of the value, or removes the entry when the value or its EnumStr
        /// is null.
        /// </summary>
        public static void Serialize(this IPropertyContainer container, string key, SerializableEnumBase? type)
        {
            var strType = type?.EnumStr;
            if (strType != null)
            {
                StoreString(container, key, strType);
            }
            else
            {
                DeleteString(container, key);
            }
        }

        /// <summary>
        /// A missing entry gives null; otherwise the stored text is handed to
        /// SerializableEnumBase.FromString.
        /// </summary>
        public static SerializableEnumBase? Deserialize(this IReadOnlyPropertyContainer container, string key)
        {
            var strType = RestoreString(container, key);
            if (strType == null)
            {
                return null;
            }

            return SerializableEnumBase.FromString(strType);
        }

        /// <summary>
        /// Reuses the string deletion, matching the single string entry written by Serialize.
        /// </summary>
        public static void Delete(this IPropertyContainer container, string key)
        {
            DeleteString(container, key);
        }
        #endregion Serialization

        #region deserialization
        /// <summary>
        /// JSON-String deserialisieren
        /// </summary>
        /// <typeparam name="T">Neuer Datentyp</typeparam>
        /// <returns>true: Jsondatei fehlerfrei deserialisieren</returns>
        public static bool TryDeserializeJson<T>(this string json, out T result)
        {
            result = default;
            if (string.IsNullOrWhiteSpace(json))
            {
                return false;
            }

            var settings = new JsonSerializerSettings
            {
                Error = (sender, args) =>
                {
                    // Every error during deserialization is marked as handled, so bad members are
                    // skipped instead of throwing; a partly filled object can therefore still be
                    // returned with true.
                    args.ErrorContext.Handled = true;
                }
            };
            result = JsonConvert.DeserializeObject<T>(json, settings);

            // True only means a non-null object was produced, not that all of the JSON was read
            // without errors.
            return result != null;
        }
        #endregion
    }
}
