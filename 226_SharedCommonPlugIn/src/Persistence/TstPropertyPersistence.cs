/*
 * Writes, copies and deletes typed properties on project objects by turning each value into a
 * string stored in the property container the graph returns for that object. Every typed Write
 * ends in WriteProperty via GetPropertyContainer, and its encoding mirrors a parser inherited from
 * TstReadOnlyPropertyPersistence, so key suffixes and formats must stay in step with the read
 * side. Composite values fan out into several keys: an enum into the base key plus a text key, an
 * SZDouble into value and significant-digit keys, and a NumericInputValue into those plus a unit
 * enum. Copy methods read from the source, fall back to a default and write to the target, and
 * Delete methods remove the keys the matching Write creates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence;
using ProjectNavigation = Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Common.PlugIn.Persistence
{
    public class TstPropertyPersistence : TstReadOnlyPropertyPersistence, IPropertyPersistence
    {
        /// <summary>
        /// The same graph instance is handed to the base class as its read-only graph; this
        /// property keeps the writable view that every write and delete here goes through.
        /// </summary>
        private IGraph Graph { get; }

        public TstPropertyPersistence(IGraph graph) : base(graph)
        {
            Graph = graph;
        }

        /// <summary>
        /// A null value is ignored rather than clearing the property, so DeleteString is the only
        /// way to remove it. The object is resolved to its container again on each call.
        /// </summary>
        public void WriteString(ProjectNavigation.SizerObject sizerObject, string propertyName, string value)
        {
            if (value == null)
            {
                return;
            }

            WriteProperty(GetPropertyContainer(sizerObject), propertyName, value);
        }

        /// <summary>
        /// ReadString yields an empty string, not null, when the source object has no container, so
        /// in that case an empty string is copied and defaultValue is not used. When the result is
        /// null, nothing is written and any existing target value stays in place.
        /// </summary>
        public void CopyString(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, string defaultValue)
        {
            string value = ReadString(source, propertyName) ?? defaultValue;

            if (value != null)
            {
                WriteString(target, propertyName, value);
            }
        }

        public void DeleteString(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        /// <summary>
        /// Convert.ToString on a bool writes "True" or "False", which ReadBool's Boolean.TryParse
        /// reads back.
        /// </summary>
        public void WriteBool(ProjectNavigation.SizerObject sizerObject, string propertyName, bool? value)
        {
            if (value == null)
            {
                return;
            }

            WriteProperty(GetPropertyContainer(sizerObject), propertyName,
                Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A stored text that fails to parse counts as missing here, so the default is used instead
        /// of the bad text.
        /// </summary>
        public void CopyBool(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, bool? defaultValue)
        {
            bool? value = ReadBool(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteBool(target, propertyName, value.Value);
            }
        }

        public void DeleteBool(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        /// <summary>
        /// Invariant culture keeps the text independent of the current locale, e.g. -1234 is
        /// written as "-1234" with no group separators, matching ReadInt's invariant parse.
        /// </summary>
        public void WriteInt(ProjectNavigation.SizerObject sizerObject, string propertyName, int? value)
        {
            if (value == null)
            {
                return;
            }

            WriteProperty(GetPropertyContainer(sizerObject), propertyName,
                Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public void CopyInt(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, int? defaultValue)
        {
            int? value = ReadInt(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteInt(target, propertyName, value.Value);
            }
        }

        public void DeleteInt(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        /// <summary>
        /// Each enum is stored twice: the numeric value under propertyName and the member name
        /// under propertyName + "_Str", e.g. a member Auto with value 2 under "Mode" writes
        /// "Mode"="2" and "Mode_Str"="Auto". ReadEnum prefers the number and uses the name only
        /// when the number is missing.
        /// </summary>
        public void WriteEnum<T>(ProjectNavigation.SizerObject sizerObject, string propertyName, T? value)
            where T : struct, Enum, IConvertible
        {
            if (value == null)
            {
                return;
            }

            //Writing Int
            int intValue = Convert.ToInt32(value);
            // intValue comes from the enum's IConvertible conversion to Int32, which throws
            // OverflowException for an underlying value outside the int range.
            WriteInt(sizerObject, propertyName, intValue);
            //Writing the string
            string strPropName = propertyName + KeyExtEnumString;
            // Enum ToString gives the member name, the number as text when the value names no
            // member, and a comma-separated list for combined flags.
            WriteString(sizerObject, strPropName, value.Value.ToString());
        }

        /// <summary>
        /// ReadEnum returns null only when neither the numeric key nor a matching name is found, so
        /// the default applies; both keys are then written on the target.
        /// </summary>
        public void CopyEnum<T>(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, T? defaultValue) where T : struct, Enum, IConvertible
        {
            T? value = ReadEnum<T>(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteEnum<T>(target, propertyName, value.Value);
            }
        }

        /// <summary>
        /// Stores the whole list as one XmlSerializer document of List&lt;T&gt; in a single string
        /// property; the settings drop indentation and new lines so the text stays on one line. A
        /// null values argument makes ToList throw.
        /// </summary>
        public void WriteEnumList<T>(ProjectNavigation.SizerObject sizerObject, string propertyName, IEnumerable<T> values)
            where T : struct, Enum, IConvertible
        {
            var settings = new XmlWriterSettings
            {
                Indent = false,
                NewLineChars = string.Empty,
                NewLineHandling = NewLineHandling.None,
                NamespaceHandling = NamespaceHandling.OmitDuplicates
            };
            string serializedString;
            using (var stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    var xmlSerializer = new XmlSerializer(typeof(List<T>));
                    xmlSerializer.Serialize(xmlWriter, values.ToList());
                    serializedString = stringWriter.ToString();
                }
            }
            WriteString(sizerObject, propertyName, serializedString);
        }

        /// <summary>
        /// Unlike the other Copy methods this always writes: ReadEnumList never returns null, and
        /// an empty or missing source list is replaced by defaultValues, or by an empty list when
        /// that is null, which is still serialized to the target.
        /// </summary>
        public void CopyEnumList<T>(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target, string propertyName, IEnumerable<T> defaultValues) where T : struct, Enum, IConvertible
        {
            IEnumerable<T> values = ReadEnumList<T>(source, propertyName);
            if (!values.Any())
            {
                values = defaultValues ?? Array.Empty<T>();
            }

            WriteEnumList(target, propertyName, values);
        }

        /// <summary>
        /// Both keys written by WriteEnum are removed; leaving the _Str key would let ReadEnum
        /// still resolve the value by name after the number is gone.
        /// </summary>
        public void DeleteEnum(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
            string propType = propertyName + KeyExtEnumString;
            DeleteProperty(sizerObject, propType);
        }

        public void DeleteEnumList(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        #region Double

        /// <summary>
        /// G17 gives 17 significant digits, enough for a double to round-trip exactly; 0.1 is
        /// written as 0.10000000000000001 and ReadDouble parses back the same bits.
        /// </summary>
        public void WriteDouble(ProjectNavigation.SizerObject sizerObject, string propertyName, double? value)
        {
            if (value == null)
            {
                return;
            }

            WriteProperty(GetPropertyContainer(sizerObject), propertyName,
                value.Value.ToString(FormatSpecifierDouble, CultureInfo.InvariantCulture));
        }

        public void CopyDouble(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, double? defaultValue)
        {
            double? value = ReadDouble(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteDouble(target, propertyName, value.Value);
            }
        }

        public void DeleteDouble(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        /// <summary>
        /// Nothing is stored under propertyName itself: the double goes to propertyName + "_Val"
        /// and the digit count to propertyName + "_Sig", e.g. "Speed" becomes "Speed_Val" and
        /// "Speed_Sig".
        /// </summary>
        public void WriteSZDouble(ProjectNavigation.SizerObject sizerObject, string propertyName, SZDouble? value)
        {
            if (value == null)
            {
                return;
            }

            string propValue = propertyName + KeyExtSzDoubleValue;
            string propSigDigits = propertyName + KeyExtSzDoubleSigDigits;
            WriteDouble(sizerObject, propValue, value.Value.Value);
            WriteInt(sizerObject, propSigDigits, value.Value.SigDigits);
        }

        /// <summary>
        /// ReadSZDouble returns null unless both keys parse, so a half-written pair on the source
        /// falls back to the default.
        /// </summary>
        public void CopySZDouble(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, SZDouble? defaultValue)
        {
            SZDouble? value = ReadSZDouble(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteSZDouble(target, propertyName, value);
            }
        }

        public void DeleteSZDouble(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            string propValue = propertyName + KeyExtSzDoubleValue;
            string propSigDigits = propertyName + KeyExtSzDoubleSigDigits;
            DeleteProperty(sizerObject, propValue);
            DeleteProperty(sizerObject, propSigDigits);
        }

        #endregion

        #region NumericInputValue

        /// <summary>
        /// Writes up to four keys: the _Val and _Sig keys from DomainValue, plus propertyName +
        /// "_UUId" and propertyName + "_UUId_Str" for the unit. A null DomainValue is skipped
        /// inside WriteSZDouble, leaving only the unit keys.
        /// </summary>
        public void WriteNumericInputValue(ProjectNavigation.SizerObject sizerObject, string propertyName,
            NumericInputValue value)
        {
            if (value == null)
            {
                return;
            }

            WriteSZDouble(sizerObject, propertyName, value.DomainValue);
            string propValue = propertyName + KeyExtNumericInputValueUserUnitId;
            WriteEnum<UnitId>(sizerObject, propValue, value.UserUnitId);
        }

        /// <summary>
        /// ReadNumericInputValue returns a value whenever the source has a unit, even without a
        /// domain value, so the null-tolerant writer is used; the unit group and limits passed to
        /// the read are not stored and so are not copied.
        /// </summary>
        public void CopyNumericInputValue(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, NumericInputValue defaultValue)
        {
            NumericInputValue value = ReadNumericInputValue(source, propertyName, default(UnitGroupId), null, null) ?? defaultValue;
            if (value != null)
            {
                WriteNumericInputValueWithPossibleNullValue(target, propertyName, value);
            }
        }

        /// <summary>
        /// Writes the same keys as WriteNumericInputValue; the unit is written even when
        /// DomainValue is null, and in that case any existing _Val and _Sig keys on the object are
        /// left untouched.
        /// </summary>
        public void WriteNumericInputValueWithPossibleNullValue(ProjectNavigation.SizerObject sizerObject,
            string propertyName, NumericInputValue value)
        {
            if (value == null)
            {
                return;
            }

            if (value.DomainValue != null)
            {
                WriteSZDouble(sizerObject, propertyName, value.DomainValue);
            }

            string propValue = propertyName + KeyExtNumericInputValueUserUnitId;
            WriteEnum<UnitId>(sizerObject, propValue, value.UserUnitId);
        }

        /// <summary>
        /// DeleteEnum on the _UUId key removes both _UUId and _UUId_Str, and DeleteSZDouble removes
        /// _Val and _Sig, so every key the two NumericInputValue writers create is cleared.
        /// </summary>
        public void DeleteNumericInputValue(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            string propUserUnitId = propertyName + KeyExtNumericInputValueUserUnitId;
            DeleteSZDouble(sizerObject, propertyName);
            DeleteEnum(sizerObject, propUserUnitId);
        }

        #endregion

        #region sizerObject

        /// <summary>
        /// Serializes with Json.NET default settings into one string property; ReadObject
        /// deserializes that text back to T with the same defaults.
        /// </summary>
        public void WriteObject<T>(ProjectNavigation.SizerObject sizerObject, string propertyName, T value) where T : class
        {
            if (value == null)
            {
                return;
            }

            string jsonSerialized = Newtonsoft.Json.JsonConvert.SerializeObject(value);
            WriteString(sizerObject, propertyName, jsonSerialized);
        }

        public void CopyObject<T>(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, T defaultValue) where T : class
        {
            T value = ReadObject<T>(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteObject(target, propertyName, value);
            }
        }

        public void DeleteObject(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        #endregion


        #region DateTime

        /// <summary>
        /// DateTime.ToBinary packs ticks and Kind into one long, so ReadDateTime's FromBinary
        /// restores both the instant and whether it was UTC, local or unspecified.
        /// </summary>
        public void WriteDateTime(ProjectNavigation.SizerObject sizerObject, string propertyName, DateTime? value)
        {
            if (value == null)
            {
                return;
            }

            WriteProperty(GetPropertyContainer(sizerObject), propertyName,
                Convert.ToString(value.Value.ToBinary(), CultureInfo.InvariantCulture));
        }

        public void CopyDateTime(ProjectNavigation.SizerObject source, ProjectNavigation.SizerObject target,
            string propertyName, DateTime? defaultValue)
        {
            DateTime? value = ReadDateTime(source, propertyName) ?? defaultValue;
            if (value != null)
            {
                WriteDateTime(target, propertyName, value.Value);
            }
        }

        public void DeleteDateTime(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            DeleteProperty(sizerObject, propertyName);
        }

        #endregion

        /// <summary>
        /// A null or empty name is dropped silently, and an object that resolves to no container
        /// makes the write a no-op.
        /// </summary>
        private static void WriteProperty(IPropertyContainer propertyContainer, string propertyName,
            string value)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            propertyContainer?.SetProperty(propertyName, value);
        }

        /// <summary>
        /// An object that resolves to no container makes the delete a no-op; the name is passed to
        /// RemoveProperty without the empty-name check used for writes.
        /// </summary>
        private void DeleteProperty(ProjectNavigation.SizerObject sizerObject, string propertyName)
        {
            var propertyContainer = GetPropertyContainer(sizerObject);
            propertyContainer?.RemoveProperty(propertyName);
        }

        /// <summary>
        /// Maps each navigation object kind to its graph element by ObjectId; any other kind yields
        /// null, which callers treat as nothing to write or delete.
        /// </summary>
        private IPropertyContainer GetPropertyContainer(ProjectNavigation.SizerObject sizerObject)
        {
            switch (sizerObject)
            {
                case ProjectNavigation.SizerDevice sizerDevice:
                    return Graph.GetDevice(sizerDevice.ObjectId);
                case ProjectNavigation.SizerGroup sizerGroup:
                    return Graph.GetExtensibleGroup(sizerGroup.ObjectId);
                case ProjectNavigation.SizerLogicalConnection sizerLogicalConnection:
                    return GetLogicalConnection(sizerLogicalConnection);
                case ProjectNavigation.SizerArticle sizerArticle:
                    return Graph.GetArticle(sizerArticle.ObjectId);
                case ProjectNavigation.SizerArticleContainer sizerArticleContainer:
                    return Graph.GetArticleContainer(sizerArticleContainer.ObjectId);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The connection is located on its source device among connections of its type, taking the
        /// first whose target id equals the navigation object's target ObjectId; no match gives
        /// null.
        /// </summary>
        private IPropertyContainer GetLogicalConnection(ProjectNavigation.SizerLogicalConnection sizerLogicalConnection)
        {
            return Graph.GetDevice(sizerLogicalConnection.GetSource().ObjectId)
                .GetLogicalConnections(sizerLogicalConnection.GetConnectionTypeId())
                .FirstOrDefault(lc => lc.Target.Id == sizerLogicalConnection.GetTarget().ObjectId);
        }
    }
}
