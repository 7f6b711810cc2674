/*
 * Turns raw text into a PmdValue according to a descriptor's declared type. The literal
 * "#NO_DATA#" always yields a PmdNoData value first, whatever the type; otherwise Create
 * dispatches to one parser per type. Parsers that cannot read the text return null. Create also
 * returns null when the descriptor is null or its type has no branch, so callers must handle a
 * null result.
 */
using System;
using System.Globalization;

namespace Siemens.Dalrilin.PmdDataLib.Common
{
    public static class PmdValueFactory
    {
        public static PmdValue Create(string rawValue, PmdDescr pmdDescr)
        {
            // The marker check runs before the descriptor is looked at, so "#NO_DATA#" gives
            // PmdNoData even with a null descriptor.
            PmdValue result = IsNoData(rawValue);

            if (result == null && pmdDescr != null)
            {
                switch (pmdDescr.Type)
                {
                    case PmdValueType.PmdInt:
                        result = TryCreateIntPmdValue(rawValue);
                        break;

                    case PmdValueType.PmdDouble:
                        result = TryCreateDoublePmdValue(rawValue);
                        break;

                    case PmdValueType.PmdString:
                        result = TryCreateStringPmdValue(rawValue);
                        break;

                    case PmdValueType.PmdBool:
                        result = TryCreateBoolPmdValue(rawValue);
                        break;

                    case PmdValueType.PmdEnum:
                        result = TryCreateEnumPmdValue(rawValue, pmdDescr);
                        break;

                    case PmdValueType.PmdEmpty:
                        result = CreateEmptyPmdValue();
                        break;

                    case PmdValueType.PmdNoData:
                        result = CreateNoDataPmdValue();
                        break;

                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Both marker values use the five-argument constructor, so their slots are neutral and
        /// EnumValue is null.
        /// </summary>
        private static PmdValue CreateNoDataPmdValue()
        {
            return new PmdValue(PmdValueType.PmdNoData, "", 0, 0.0, false);
        }

        private static PmdValue CreateEmptyPmdValue()
        {
            return new PmdValue(PmdValueType.PmdEmpty, "", 0, 0.0, false);
        }

        private static PmdValue TryCreateEnumPmdValue(string rawValue, PmdDescr pmdDescr)
        {
            PmdValue result = null;

            // Names match ignoring case, and numeric text such as "2" is also accepted by
            // Enum.TryParse; anything else goes to ConvertStringToEnumHandler, so enum descriptors
            // need both EnumTemplate and a handler.
            if (Enum.TryParse(pmdDescr.EnumTemplate!.GetType(), rawValue, true, out object o))
            {
                result = new PmdValue((Enum)o);
            }
            else
            {
                result = new PmdValue(pmdDescr.ConvertStringToEnumHandler!.Invoke(rawValue));
            }

            return result;
        }

        private static PmdValue TryCreateBoolPmdValue(string rawValue)
        {
            PmdValue result = null;
            bool? bValue = null;

            // "1", "yes", "true", "0", "no", "false"
            if (rawValue == "1" || rawValue?.ToLower(CultureInfo.InvariantCulture) == "yes")
            {
                // "1" and "yes" in any case map to true, "0" and "no" to false; this is checked
                // before bool.TryParse, which does not accept these forms.
                bValue = true;
            }
            else if (rawValue == "0" || rawValue?.ToLower(CultureInfo.InvariantCulture) == "no")
            {
                bValue = false;
            }
            else
            {
                // Accepts "true" and "false" in any case; null or other text such as "y" leaves
                // bValue unset, so the method returns null.
                if (bool.TryParse(rawValue, out var v))
                {
                    bValue = v;
                }
            }
            if (bValue.HasValue)
            {
                result = new PmdValue(bValue.Value);
            }
            return result;
        }

        private static PmdValue TryCreateStringPmdValue(string? rawValue)
        {
            PmdValue result;
            // Never returns null: null or empty text becomes an empty string value.
            if (!string.IsNullOrEmpty(rawValue))
            {
                result = new PmdValue(rawValue);
            }
            else
            {
                result = new PmdValue("");
            }

            return result;
        }

        private static PmdValue TryCreateDoublePmdValue(string rawValue)
        {
            PmdValue result = null;
            // Commas become dots before the invariant parse, so "3,5" reads as 3.5; text using
            // both marks, such as "1,234.5", becomes "1.234.5" and fails, giving null.
            rawValue = rawValue?.Replace(",", ".");
            if (double.TryParse(rawValue,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out var v))
            {
                result = new PmdValue(v);
            }

            return result;
        }

        private static PmdValue TryCreateIntPmdValue(string rawValue)
        {
            PmdValue result = null;

            // Whole numbers only: "12.0" or "1,000" fail and give null, while surrounding
            // whitespace and a leading sign are allowed.
            if (int.TryParse(rawValue,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture, out var v))
            {
                result = new PmdValue(v);
            }

            return result;
        }

        private static PmdValue? IsNoData(string? s)
        {
            // Exact, case-sensitive match, so "#no_data#" is parsed as ordinary text of the
            // descriptor's type.
            if (s == "#NO_DATA#")
            {
                return new PmdValue(PmdValueType.PmdNoData, "", 0, 0.0, false);
            }
            return null;
        }
    }
}
