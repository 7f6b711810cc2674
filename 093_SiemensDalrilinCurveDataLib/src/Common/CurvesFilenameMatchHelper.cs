/*
 * Parses and classifies curve file names. A name is built from the breaker identifier, optional
 * LIMITER_ and CONTACTOR_ parts, a voltage and a type ending such as "_400V_DE.txt". The
 * Is_Valid_* checks test the ending case-insensitively, while the Contains checks and the part
 * extraction are case-sensitive. Fused AK files are told apart from plain AK files by the "V_AK_"
 * fragment, which appears only when a voltage directly precedes AK. The null-guarded checks return
 * false or null for a null name, but the regex methods need a non-null name.
 */
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CurveDataLib.Common;

public static partial class CurvesFilenameMatchHelper 
{
    /// <summary>
    /// Fragments are matched as substrings or suffixes, so the short forms "DE", "DS", "AK_oT" and
    /// "AK_uT" also match the longer voltage-specific endings.
    /// </summary>
    public static string CurveType_DE { get; } = "DE";
    public static string CurveType_DS { get; } = "DS";
    public static string CurveType_400V_DS { get; } = "_400V_DS";
    public static string CurveType_500V_DS { get; } = "_500V_DS";
    public static string CurveType_690V_DS { get; } = "_690V_DS";
    public static string CurveType_AK_oT { get; } = "AK_oT";
    public static string CurveType_AK_uT { get; } = "AK_uT";
    /// <summary>
    /// Present in a name such as "B_400V_AK_oT.txt", but not in "B_AK_oT.txt".
    /// </summary>
    public static string CurveType_Any_Fused_AK { get; } = "V_AK_";
    public static string CurveType_400_AK_uT { get; } = "_400V_AK_uT";
    public static string CurveType_400_AK_oT { get; } = "_400V_AK_oT";
    public static string CurveType_500_AK_uT { get; } = "_500V_AK_uT";
    public static string CurveType_500_AK_oT { get; } = "_500V_AK_oT";
    public static string CurveType_690_AK_uT { get; } = "_690V_AK_uT";
    public static string CurveType_690_AK_oT { get; } = "_690V_AK_oT";
    public static string FileExtension { get; } = ".txt";
    public static string ContactorId { get; } = "CONTACTOR";
    public static string LimiterId { get; } = "LIMITER";

    public static bool IsValidFile(string filename)
    {
        // True when any of the four kinds matches; a null name gives false.
        return (Is_Valid_DE_File(filename) || Is_Valid_AK_File(filename)
            || Is_Valid_Fused_AK_File(filename) || Is_Valid_DS_File(filename));
    }

    public static bool IsMatchWithProtector(string filename, string protector)
    {
        // Case-insensitive prefix test: protector "B1" matches "b1_400V_DE.txt" but not
        // "B12_400V_DE.txt".
        return filename?.StartsWith(protector + "_", StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public static bool IsMatchWithContactor(string filename, string contactor)
    {
        if (filename == null)
        {
            return false;
        }
        else if (contactor == null)
        {
            // A null contactor means the file must carry no contactor part at all.
            return filename.Contains(ContactorId, StringComparison.Ordinal) == false;
        }
        else
        {
            // Ordinal comparison, so contactor "c1" does not match "CONTACTOR_C1_".
            return filename.Contains(ContactorId + "_" + contactor + "_", StringComparison.Ordinal);
        }
    }

    public static bool IsMatchWithLimiter(string filename, string limiter)
    {
        if (filename == null)
        {
            return false;
        }
        else if (limiter == null)
        {
            // As for contactors, a null limiter means the name must carry no limiter part.
            return filename.Contains(LimiterId, StringComparison.Ordinal) == false;
        }
        else
        {
            // The trailing underscore stops limiter "B1" from matching a file for "B12".
            return filename.Contains(LimiterId + "_" + limiter + "_", StringComparison.Ordinal);
        }
    }

    public static bool IsMatchWithVoltage(string filename, string voltage)
    {
        // Always checks the DE ending. The pattern is not anchored, so "_400V_DE.txt" may appear
        // anywhere after at least one character.
        string voltageWithCurveTypeRegex = $".+_{voltage}V_{CurveType_DE}{FileExtension}";
        return Regex.IsMatch(filename, voltageWithCurveTypeRegex);
    }

    public static bool IsMatchWithVoltageAndCurveType(string filename, string voltage, string curveType)
    {
        string voltageWithCurveTypeRegex = $".+_{voltage}V_{curveType}{FileExtension}";
        // Takes the curve type as an argument and throws RegexMatchTimeoutException if matching
        // runs over two seconds.
        return Regex.IsMatch(filename, voltageWithCurveTypeRegex, RegexOptions.None, matchTimeout: TimeSpan.FromSeconds(2));
    }

    public static bool IsMatchWithResourceName(string resourceName, string curveType, string resourceFolderName)
    {
        // Needs the folder name, then at least one character, then the type and extension,
        // somewhere in the resource name.
        string curveTypeRegex = resourceFolderName + ".+" + curveType + FileExtension;
        return Regex.IsMatch(resourceName, curveTypeRegex);
    }

    public static string? GetProtector(string filename)
    {
        // Returns the text before the first underscore; a name with no underscore is returned
        // whole.
        return filename?.Split('_').FirstOrDefault();
    }

    public static string GetContactor(string filename)
    {
        // The lazy group stops at the next underscore, so "B_CONTACTOR_C1_400V_DE.txt" gives "C1".
        // A name without a contactor part gives null.
        Regex regex = new Regex(ContactorId + "_(.+?)_");
        if (regex.IsMatch(filename) == false)
        {
            return null;
        }
        return regex.Match(filename).Groups[1].Value;
    }

    public static string GetLimiter(string filename)
    {
        // Works like GetContactor, but for the LIMITER part.
        Regex regex = new Regex(LimiterId + "_(.+?)_");
        if (regex.IsMatch(filename) == false)
        {
            return null;
        }
        return regex.Match(filename).Groups[1].Value;
    }

    public static string GetVoltage(string filename)
    {
        // Finds the first run of three digits followed by V, so "B_500V_DE.txt" gives "500".
        Regex regex = GetVoltageInFileNameRegex();
        if (regex.IsMatch(filename) == false)
        {
            return null;
        }
        return regex.Match(filename).Groups[1].Value;
    }

    [GeneratedRegex("(\\d{3})V")]
    private static partial Regex GetVoltageInFileNameRegex();

    public static bool HasContactor(string filename)
    {
        // Case-sensitive test for the marker anywhere in the name; HasLimiter works the same way.
        return filename?.Contains(ContactorId, StringComparison.Ordinal) ?? false;
    }

    public static bool HasLimiter(string filename)
    {
        return filename?.Contains(LimiterId, StringComparison.Ordinal) ?? false;
    }

    public static string? GetCurveType(string filename)
    {
        if (string.IsNullOrEmpty(filename))
        {
            return null;
        }

        // Plain AK types are tested first, and only when the fused fragment is absent:
        // "B_AK_uT.txt" gives "AK_uT".
        if (filename.Contains(CurveType_AK_oT, StringComparison.Ordinal) && filename.Contains(CurveType_Any_Fused_AK, StringComparison.Ordinal) == false)
        {
            return CurveType_AK_oT;     //oT-Bereich einer limiter- oder AK-Kennlinie
        }
        if (filename.Contains(CurveType_AK_uT, StringComparison.Ordinal) && filename.Contains(CurveType_Any_Fused_AK, StringComparison.Ordinal) == false)
        {
            return CurveType_AK_uT;     //uT-Bereich einer limiter- oder AK-Kennlinie
        }

        //von hier nur noch für limiter-Kennlinie gültig
        List<string> allCurveTypes = new List<string>();
        allCurveTypes.Add(CurveType_DE);    //Nur DE-Bereich und KRL-Wert (Referenzbedingung)
        allCurveTypes.Add(CurveType_400_AK_oT);
        allCurveTypes.Add(CurveType_400_AK_uT);
        allCurveTypes.Add(CurveType_500_AK_oT);
        allCurveTypes.Add(CurveType_500_AK_uT);
        allCurveTypes.Add(CurveType_690_AK_oT);
        allCurveTypes.Add(CurveType_690_AK_uT);

        // The first contained entry in list order wins: "B_400V_AK_oT.txt" gives "_400V_AK_oT".
        // "B_400V_DS.txt" gives null, because DS types are not in the list.
        foreach (var curveType in allCurveTypes)
        {
            if (filename.Contains(curveType, StringComparison.Ordinal))
            {
                return curveType;
            }
        }

        return null;
    }

    public static bool Is_Valid_DE_File(string filename)
    {
        // Ends with "DE.txt", ignoring case, whatever voltage precedes it.
        return filename?.EndsWith(CurveType_DE + FileExtension, StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public static bool Is_Valid_DS_File(string filename)
    {
        // Any DS ending matches, including the three voltage-specific ones below.
        return filename?.EndsWith(CurveType_DS + FileExtension, StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public static bool Is_Valid_DS_400V_File(string filename)
    {
        return filename?.EndsWith(CurveType_400V_DS + FileExtension, StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public static bool Is_Valid_DS_500V_File(string filename)
    {
        return filename?.EndsWith(CurveType_500V_DS + FileExtension, StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public static bool Is_Valid_DS_690V_File(string filename)
    {
        return filename?.EndsWith(CurveType_690V_DS + FileExtension, StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public static bool Is_Any_AK_File(string filename)
    {
        // Covers both plain and fused AK names.
        return Is_Valid_AK_File(filename) || Is_Valid_Fused_AK_File(filename);
    }

    public static bool Is_Valid_AK_File(string filename)
    {
        if (string.IsNullOrEmpty(filename))
        {
            return false;
        }

        // Plain AK only: an oT or uT ending with no voltage directly before AK.
        bool isAK_oTfile = Is_Valid_AK_oT_File(filename);
        bool isAK_uTfile = Is_Valid_AK_uT_File(filename);
        if (isAK_oTfile || isAK_uTfile)
            return true;

        return false;
    }

    public static bool Is_Valid_Fused_AK_File(string filename)
    {
        // Substring test only, so neither the ending nor the oT/uT part is checked.
        return filename?.Contains(CurveType_Any_Fused_AK, StringComparison.Ordinal) ?? false;
    }

    public static bool Is_Valid_AK_uT_File(string filename)
    {
        if (filename != null)
        {
            // The ending check ignores case, but the fused exclusion is ordinal.
            bool isAkFile = CheckFileName(filename, CurveType_AK_uT) && (filename.Contains(CurveType_Any_Fused_AK, StringComparison.Ordinal) == false);
            return isAkFile;
        }

        return false;
    }

    public static bool Is_Valid_AK_oT_File(string filename)
    {
        if (filename != null)
        {
            bool isAkFile = CheckFileName(filename, CurveType_AK_oT) && (filename.Contains(CurveType_Any_Fused_AK, StringComparison.Ordinal) == false);
            return isAkFile;
        }

        return false;
    }

    public static bool Is_Valid_Fused_400_AK_oT_File(string filename)
    {
        // These fused checks test only the ending and accept null through CheckFileName.
        return CheckFileName(filename, CurveType_400_AK_oT);
    }

    public static bool Is_Valid_Fused_400_AK_uT_File(string filename)
    {
        return CheckFileName(filename, CurveType_400_AK_uT);
    }

    public static bool Is_Valid_Fused_500_AK_oT_File(string filename)
    {
        return CheckFileName(filename, CurveType_500_AK_oT);
    }

    public static bool Is_Valid_Fused_500_AK_uT_File(string filename)
    {
        return CheckFileName(filename, CurveType_500_AK_uT);
    }

    public static bool Is_Valid_Fused_690_AK_oT_File(string filename)
    {
        return CheckFileName(filename, CurveType_690_AK_oT);
    }

    public static bool Is_Valid_Fused_690_AK_uT_File(string filename)
    {
        return CheckFileName(filename, CurveType_690_AK_uT);
    }

    private static bool CheckFileName(string filename, string type)
    {
        if (string.IsNullOrEmpty(filename))
        {
            return false;
        }

        // Case-insensitive suffix test of the type plus ".txt".
        if (filename.EndsWith(type + FileExtension, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }
}
