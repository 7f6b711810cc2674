/*
 * Helpers for the Z-option part of IPC MLFBs: reading and writing the MLFB suffix property of
 * option values, recognizing the Z-options group by its property, checking code format, and
 * cutting the Z block out of an MLFB string.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc
{
    public class IpcZOptionsHelper
    {
        public static string GetSuffixForListValue(OptionListValue zOptionListValue)
        {
            if (zOptionListValue.GetProperty("ZOptionMlfbSuffixProperty") == null)
            {
                return null;
            }
            return zOptionListValue.GetProperty("ZOptionMlfbSuffixProperty").ToString();
        }

#nullable enable
        public static string? GetZOptionsString(string mlfb)
#nullable disable
        {
            mlfb = IpcQueries.NormalizeMlfb(mlfb);
            int zOptionStartPosition = mlfb.LastIndexOf("-Z");
            // A "-Z" at index 13 or before is not a Z block. An input that NormalizeMlfb rejects
            // becomes empty, gives -1 here, and so returns empty.
            if (zOptionStartPosition <= 13)
            {
                return string.Empty;
            }

            return mlfb.Substring(zOptionStartPosition);
        }

        public static bool IsValidZOption(string zOption)
        {
            if (zOption.Length != 3)
            {
                return false;
            }
            // Exactly one letter followed by two digits, e.g. "A01"; char.IsLetter also accepts
            // non-ASCII letters.
            return char.IsLetter(zOption[0]) && char.IsDigit(zOption[1]) && char.IsDigit(zOption[2]);
        }

        public static bool IsZOption(OptionListValue optionListValue)
        {
            return string.IsNullOrEmpty(GetSuffixForListValue(optionListValue)) == false;
        }

        public static bool IsZOptionsGroup(IGraphElement element)
        {
            // The property must be a non-empty string that bool.Parse accepts; other text such as
            // "yes" makes bool.Parse throw a FormatException.
            return element.GetProperty("ZOptionsGroup") is string zOptionsStr &&
                    string.IsNullOrEmpty(zOptionsStr) == false &&
                    bool.Parse(zOptionsStr);
        }

        public static void SetSuffixForListValue(OptionListValue zOptionListValue, string suffix)
        {
            zOptionListValue.SetProperty("ZOptionMlfbSuffixProperty", suffix, true);
        }
    }
}
