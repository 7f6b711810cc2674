/*
 * Reads typed properties from the property containers of project objects in a read-only graph,
 * parsing the strings that TstPropertyPersistence writes. Every typed reader resolves the object
 * through GetPropertyContainer and gets text from ReadString or GetProperty, returning null, an
 * empty list or an empty string when the key is absent or the text does not parse. Composite
 * values are reassembled from suffixed keys: ReadEnum from the number or the _Str fallback,
 * ReadSZDouble from _Val and _Sig, and ReadNumericInputValue from those plus _UUId. Set swaps the
 * graph used by later reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence;
using ProjectNavigation = Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Siemens.Sizer.Significance;

namespace Shared.Common.PlugIn.Persistence
{
    public class TstReadOnlyPropertyPersistence : IReadOnlyPropertyPersistence
    {
        /// <summary>
        /// Settable through Set; TstPropertyPersistence keeps its own graph reference, so Set
        /// changes only where reads come from.
        /// </summary>
        private IReadOnlyGraph ReadOnlyGraph { get; set; }
        /// <summary>
        /// Round-trip format for doubles used by the write side; ReadDouble parses with
        /// NumberStyles.Float in invariant culture to match it.
        /// </summary>
        protected const string FormatSpecifierDouble = "G17";
        /// <summary>
        /// Key suffixes are appended to the caller's property name; changing any of them orphans
        /// values already stored under the old names.
        /// </summary>
        protected const string KeyExtSzDoubleValue = "_Val";
        protected const string KeyExtSzDoubleSigDigits = "_Sig";
        protected const string KeyExtNumericInputValueUserUnitId = "_UUId";
        protected const string KeyExtEnumString = "_Str";
        protected const string None = "NONE";
        public TstReadOnlyPropertyPersistence(IReadOnlyGraph readOnlyGraph)
        {
            ReadOnlyGraph = readOnlyGraph;
        }

        /// <summary>
        /// Returns string.Empty, not null, when the object has no container; what a missing key
        /// yields depends on the container's GetProperty.
        /// </summary>
        public string ReadString(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            var propertyContainer = GetPropertyContainer(sizerObject);
            return ReadString(propertyContainer, propertyName);
        }

        /// <summary>
        /// Boolean.TryParse accepts "True" or "False" in any case with surrounding whitespace;
        /// anything else, including an empty string, gives null.
        /// </summary>
        public bool? ReadBool(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            bool? value = null;
            string persistenceString = ReadString(sizerObject, propertyName);
            if (Boolean.TryParse(persistenceString, out bool res))
            {
                value = res;
            }

            return value;
        }

        public int? ReadInt(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            int? value = null;
            string persistenceString = ReadString(sizerObject, propertyName);
            if (int.TryParse(persistenceString, NumberStyles.Integer, CultureInfo.InvariantCulture, out int res))
            {
                value = res;
            }

            return value;
        }

        /// <summary>
        /// Tries the numeric key first; Enum.Parse on digits succeeds even for a number that names
        /// no member, so the _Str key is consulted only when the numeric key is missing or
        /// unparsable. An empty name returns null at once.
        /// </summary>
        public T? ReadEnum<T>(ProjectNavigation.SizerObject sizerObject, string propertyName) where T : struct, Enum, IConvertible
        {
            T? value = null;

            //Only an enum type is accepted
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            //Checking if the property is defined (empty or null property is the same as undefined)
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            //Reading the int
            int? intVal = ReadInt(sizerObject, propertyName);
            if (intVal != null)
            {
                value = (T)Enum.Parse(typeof(T), intVal.Value.ToString());
            }

            if(value != null)
            {
                return value;
            }


            // Fallback for stores that hold only the name: it is compared case-insensitively after
            // trimming, e.g. " auto " matches a member Auto, and no match leaves null.
            string strPropName = propertyName + KeyExtEnumString;
            string strVal = ReadString(sizerObject, strPropName);
            if (string.IsNullOrEmpty(strVal))
            {
                return value;
            }

            foreach (T enumValue in Enum.GetValues(typeof(T)))
            {
                if (string.Compare(enumValue.ToString(), strVal.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    value = enumValue;
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Missing or empty text gives an empty list, never null, which CopyEnumList relies on when
        /// it calls Any; malformed XML makes Deserialize throw InvalidOperationException.
        /// </summary>
        public List<T> ReadEnumList<T>(ProjectNavigation.SizerObject sizerObject, string propertyName) where T : struct, Enum, IConvertible
        {
            List<T> result = null;
            var serializedString = ReadString(sizerObject, propertyName);
            if (!string.IsNullOrEmpty(serializedString))
            {
                var xmlSerializer = new XmlSerializer(typeof(List<T>));
                using StringReader reader = new StringReader(serializedString);
                result = xmlSerializer.Deserialize(reader) as List<T>;
            }

            return result ?? new List<T>();
        }

        #region Double

        public double? ReadDouble(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            double? value = null;
            string persistenceString = ReadString(sizerObject, propertyName);
            if (double.TryParse(persistenceString, NumberStyles.Float, CultureInfo.InvariantCulture, out double res))
            {
                value = res;
            }

            return value;
        }

        /// <summary>
        /// Both keys must parse or the result is null; e.g. "Speed_Val"="3.5" and "Speed_Sig"="3"
        /// give an SZDouble of 3.5 with 3 significant digits, the count narrowed to byte.
        /// </summary>
        public SZDouble? ReadSZDouble(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            //Checking if the property is defined (empty or null property is the same as undefined)
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            string propValue = propertyName + KeyExtSzDoubleValue;
            string propSigDigits = propertyName + KeyExtSzDoubleSigDigits;
            double? value = ReadDouble(sizerObject, propValue);
            int? sigDigits = ReadInt(sizerObject, propSigDigits);
            if (value == null || sigDigits == null)
            {
                return null;
            }

            return new SZDouble(value.Value, (byte)sigDigits.Value);
        }

        #endregion

        #region NumericInputValue

        /// <summary>
        /// Only the unit decides whether a value exists: without a readable _UUId enum the result
        /// is null, while a missing SZDouble still yields a value with a null domain value.
        /// unitGroupId, minVal and maxVal come from the caller, not from storage.
        /// </summary>
        public NumericInputValue ReadNumericInputValue(ProjectNavigation.SizerObject sizerObject, string propertyName,
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroupId, double? minVal, double? maxVal)
        {
            SZDouble? propValue = ReadSZDouble(sizerObject, propertyName);
            string propUserUnitId = propertyName + KeyExtNumericInputValueUserUnitId;
            Siemens.Sizer.UnitHandling.Ids.UnitId? userUnitId = ReadEnum<Siemens.Sizer.UnitHandling.Ids.UnitId>(sizerObject, propUserUnitId);
            if (userUnitId == null)
            {
                return null;
            }

            return new NumericInputValue(propValue, userUnitId.Value, unitGroupId, minVal, maxVal, isReadOnly: false, numberType: NumberType.Double);
        }

        #endregion

        /// <summary>
        /// Whitespace-only or missing text gives null; anything else goes to Json.NET, and
        /// malformed JSON throws.
        /// </summary>
        public T ReadObject<T>(ProjectNavigation.SizerObject sizerObject, string propertyName) where T : class
        {
            string jsonString = ReadString(sizerObject, propertyName);
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return null;
            }

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonString);
        }

        #region DateTime

        /// <summary>
        /// Reads the container directly instead of through ReadString; a missing container or empty
        /// name gives null, and the long written by ToBinary is turned back into a DateTime with
        /// its Kind.
        /// </summary>
        public DateTime? ReadDateTime(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            IReadOnlyPropertyContainer propertyContainer = GetPropertyContainer(sizerObject);
            if (propertyContainer == null || string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            string persistenceString = propertyContainer.GetProperty(propertyName);
            if (long.TryParse(persistenceString, NumberStyles.Integer, CultureInfo.InvariantCulture, out long dtBinary))
            {
                return DateTime.FromBinary(dtBinary);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// An article missing from the graph gives an empty string rather than null.
        /// </summary>
        public string GetMlfb(ProjectNavigation.SizerArticle sizerArticle)
        {
            IReadOnlyArticle readOnlyArticle = ReadOnlyGraph.GetArticle(sizerArticle.ObjectId);
            return readOnlyArticle?.Mlfb ?? string.Empty;
        }

        /// <summary>
        /// An article missing from the graph gives a new empty dictionary rather than null.
        /// </summary>
        public IReadOnlyDictionary<string, string> GetExtensionTexts(ProjectNavigation.SizerArticle sizerArticle)
        {
            IReadOnlyArticle readOnlyArticle = ReadOnlyGraph.GetArticle(sizerArticle.ObjectId);
            return readOnlyArticle?.ExtensionTexts ?? new Dictionary<string, string>();
        }

        private static string ReadString(IReadOnlyPropertyContainer propertyContainer, string propertyName)
        {
            if (propertyContainer == null)
            {
                return string.Empty;
            }

            return propertyContainer.GetProperty(propertyName);
        }

        /// <summary>
        /// Same lookup as the writer's, against the read-only graph; unknown object kinds give
        /// null, which ReadString turns into an empty string.
        /// </summary>
        private IReadOnlyPropertyContainer GetPropertyContainer(ProjectNavigation.SizerObject sizerObject)
        {
            switch (sizerObject)
            {
                case ProjectNavigation.SizerDevice sizerDevice:
                    return ReadOnlyGraph.GetDevice(sizerDevice.ObjectId);
                case ProjectNavigation.SizerGroup sizerGroup:
                    return ReadOnlyGraph.GetExtensibleGroup(sizerGroup.ObjectId);
                case ProjectNavigation.SizerLogicalConnection sizerLogicalConnection:
                    return GetLogicalConnection(sizerLogicalConnection);
                case ProjectNavigation.SizerArticle sizerArticle:
                    return ReadOnlyGraph.GetArticle(sizerArticle.ObjectId);
                case ProjectNavigation.SizerArticleContainer sizerArticleContainer:
                    return ReadOnlyGraph.GetArticleContainer(sizerArticleContainer.ObjectId);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Finds the connection on its source device by type and target id; the first match wins
        /// and no match gives null.
        /// </summary>
        private IReadOnlyPropertyContainer GetLogicalConnection(ProjectNavigation.SizerLogicalConnection sizerLogicalConnection)
        {
            return ReadOnlyGraph.GetDevice(sizerLogicalConnection.GetSource().ObjectId)
                .GetLogicalConnections(sizerLogicalConnection.GetConnectionTypeId())
                .FirstOrDefault(lc => lc.Target.Id == sizerLogicalConnection.GetTarget().ObjectId);
        }

        /// <summary>
        /// Replaces the graph for all later reads; containers are resolved afresh on each call, so
        /// nothing cached needs resetting.
        /// </summary>
        public void Set(IReadOnlyGraph readOnlyGraph)
        {
            ReadOnlyGraph = readOnlyGraph;
        }
    }
}
