/*
 * Describes one data item: its name, lookup key, unit, value type, English designation, optional
 * table name and, for enum items, the enum type plus a fallback string converter. It also reads
 * that item's value for a given mlfb. Each typed GetValueFromCpd overload first checks that the
 * requested C# type matches Type. It then strips hyphens from the mlfb, passes the result together
 * with this descriptor to PmdHelper.GetPmdValue, and turns a null or PmdNoData answer into false.
 * PmdValueFactory reads EnumTemplate and ConvertStringToEnumHandler when parsing enum text, so
 * enum descriptors must be built with one of the enum constructors.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.PmdDataLib.Common
{
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class PmdDescr
    {
        /// <summary>
        /// Shared pieces of the type-mismatch exception text, which reads as PmdValue 'Name' is of
        /// type 'Type' and cannot deliver followed by the requested kind.
        /// </summary>
        private const string m_StrPmdValue = "PmdValue '";
        private const string m_StrIsTypeOf = "' is of type '";

        public PmdName Name { get; private set; }

        public string Key { get; private set; }

        public PmdValueType Type { get; private set; }

        /// <summary>
        /// Null unless one of the enum constructors was used; the generic GetValueFromCpd and the
        /// factory's enum parsing both take the target enum type from its runtime type.
        /// </summary>
        public Enum? EnumTemplate { get; private set; }

        /// <summary>
        /// Fallback the factory calls when raw text is not accepted by Enum.TryParse for the
        /// EnumTemplate type; null outside the enum constructors.
        /// </summary>
        public ConvertStringToEnumDelegate? ConvertStringToEnumHandler { get; private set; }

        public string Unit { get; private set; }

        public string DesignationEn { get; private set; }

        /// <summary>
        /// String.Empty whenever a constructor without a tableName argument is used.
        /// </summary>
        public string TableName { get; private set; }

        public PmdDescr(PmdName pmdName,
                        string key,
                        string unit,
                        PmdValueType type,
                        string designationEn,
                        string tableName)
        {
            Name = pmdName;
            Key = key;
            Unit = unit;
            Type = type;
            DesignationEn = designationEn;
            TableName = tableName;
        }

        /// <summary>
        /// Chains to the full constructor with String.Empty as table name; EnumTemplate and the
        /// handler stay null, so this form suits only non-enum types.
        /// </summary>
        public PmdDescr(PmdName pmdName,
                        string key,
                        string unit,
                        PmdValueType type,
                        string designationEn)
            : this(pmdName, key, unit, type, designationEn, String.Empty)
        {
        }

        /// <summary>
        /// The chained constructor runs first, then the enum template and handler are set;
        /// TableName ends up as String.Empty.
        /// </summary>
        public PmdDescr(PmdName pmdName,
                        string key,
                        string unit,
                        PmdValueType type,
                        Enum enumTemplate,
                        ConvertStringToEnumDelegate convertStringToEnumHandler,
                        string designationEn)
            : this(pmdName, key, unit, type, designationEn, String.Empty)
        {
            EnumTemplate = enumTemplate;
            ConvertStringToEnumHandler = convertStringToEnumHandler;
        }

        public PmdDescr(PmdName pmdName,
                        string key,
                        string unit,
                        PmdValueType type,
                        Enum enumTemplate,
                        ConvertStringToEnumDelegate convertStringToEnumHandler,
                        string designationEn,
                        string tableName)
            : this(pmdName, key, unit, type, designationEn, tableName)
        {
            EnumTemplate = enumTemplate;
            ConvertStringToEnumHandler = convertStringToEnumHandler;
        }

        /// <summary>
        /// Returns true only when a value was found that is not PmdNoData; a PmdEmpty value still
        /// counts as found and yields its DoubleValue, which is 0 for empty values built by the
        /// factory.
        /// </summary>
        public bool GetValueFromCpd(string? mlfb, out double result)
        {
            result = 0;
            bool myResult = false;

            // The type check runs before the mlfb check, so asking for the wrong type throws even
            // when the mlfb is null or empty.
            if (Type != PmdValueType.PmdDouble)
            {
                throw new InvalidOperationException(m_StrPmdValue + Name.ToString() + m_StrIsTypeOf + Type.ToString() + "' and cannot deliver double");
            }
            if (!string.IsNullOrEmpty(mlfb))
            {
                // Hyphens are removed before the lookup, so "AB-12-3" and "AB123" select the same
                // entry.
                mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
            }
            else
            {
                // Null or empty mlfb: result keeps its default and false is returned without any
                // lookup.
                return false;
            }
            PmdValue? pmdValue = PmdHelper.GetPmdValue(mlfb, this);
            // Only PmdNoData is excluded here, so a PmdEmpty value is reported as a success.
            if (pmdValue != null && pmdValue.Type != PmdValueType.PmdNoData)
            {
                result = pmdValue.DoubleValue;
                myResult = true;
            }
            return myResult;
        }

        /// <summary>
        /// Same flow as the double overload for PmdBool; a factory-built empty value yields false
        /// with a true return.
        /// </summary>
        public bool GetValueFromCpd(string? mlfb, out bool result)
        {
            result = false;
            bool myResult = false;

            if (Type != PmdValueType.PmdBool)
            {
                throw new InvalidOperationException(m_StrPmdValue + Name.ToString() + m_StrIsTypeOf + Type.ToString() + "' and cannot deliver bool");
            }
            if (!string.IsNullOrEmpty(mlfb))
            {
                mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
            }
            else
            {
                return false;
            }
            PmdValue? pmdValue = PmdHelper.GetPmdValue(mlfb, this);
            if (pmdValue != null && pmdValue.Type != PmdValueType.PmdNoData)
            {
                result = pmdValue.BoolValue;
                myResult = true;
            }
            return myResult;
        }

        /// <summary>
        /// Same flow for PmdInt; a factory-built empty value yields 0 with a true return.
        /// </summary>
        public bool GetValueFromCpd(string? mlfb, out int result)
        {
            result = 0;
            bool myResult = false;

            if (Type != PmdValueType.PmdInt)
            {
                throw new InvalidOperationException(m_StrPmdValue + Name.ToString() + m_StrIsTypeOf + Type.ToString() + "' and cannot deliver int");
            }
            if (!string.IsNullOrEmpty(mlfb))
            {
                mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
            }
            else
            {
                return false;
            }
            PmdValue? pmdValue = PmdHelper.GetPmdValue(mlfb, this);
            if (pmdValue != null && pmdValue.Type != PmdValueType.PmdNoData)
            {
                result = pmdValue.IntValue;
                myResult = true;
            }
            return myResult;
        }

        /// <summary>
        /// Same flow for PmdString; result stays null on failure, and a factory-built empty value
        /// yields "".
        /// </summary>
        public bool GetValueFromCpd(string? mlfb, out string? result)
        {
            result = null;
            bool myResult = false;

            if (Type != PmdValueType.PmdString)
            {
                throw new InvalidOperationException(m_StrPmdValue + Name.ToString() + m_StrIsTypeOf + Type.ToString() + "' and cannot deliver string");
            }
            if (!string.IsNullOrEmpty(mlfb))
            {
                mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
            }
            else
            {
                return false;
            }
            PmdValue? pmdValue = PmdHelper.GetPmdValue(mlfb, this);
            if (pmdValue != null && pmdValue.Type != PmdValueType.PmdNoData)
            {
                result = pmdValue.StringValue;
                myResult = true;
            }
            return myResult;
        }

        /// <summary>
        /// E must be the concrete enum type of EnumTemplate, so this works only on descriptors
        /// built with an enum constructor.
        /// </summary>
        public bool GetValueFromCpd<E>(string mlfb, out E result)
            where E : System.Enum
        {
            bool myResult = false;
            result = default(E);

            if (Type != PmdValueType.PmdEnum)
            {
                throw new InvalidOperationException(m_StrPmdValue + Name.ToString() + m_StrIsTypeOf + Type.ToString() + "' and cannot deliver Enum");
            }
            // For a concrete enum E, default(E) is its zero member, so GetType returns E; only the
            // simple type names are compared, ignoring case and namespace.
            if (!result.GetType().Name.Equals(EnumTemplate!.GetType().Name, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException($"result type '{result.GetType().Name}' is not the required '{EnumTemplate.GetType().Name}'");
            }
            if (!string.IsNullOrEmpty(mlfb))
            {
                mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
            }
            else
            {
                return false;
            }
            PmdValue? pmdValue = PmdHelper.GetPmdValue(mlfb, this);
            if (pmdValue != null && pmdValue.Type != PmdValueType.PmdNoData)
            {
                // Throws if the stored value is not of type E. An Empty value, whose EnumValue
                // is null, yields default(E).
                result = pmdValue.EnumValue == null ? default(E) : (E)pmdValue.EnumValue;
                myResult = true;
            }
            return myResult;
        }

        /// <summary>
        /// Wraps the generic overload so the enum comes back as the return value and success goes
        /// through the out flag; on failure the returned value is default(E).
        /// </summary>
        public E GetEnumValue<E>(string mlfb, out bool result)
            where E : System.Enum
        {
            result = this.GetValueFromCpd(mlfb, out E pmdEnumValue);

            return pmdEnumValue;
        }
    }
}
