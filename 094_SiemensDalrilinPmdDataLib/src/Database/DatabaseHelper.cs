/*
 * Finds the product database file next to this library's assembly and maps product-family keys to
 * database table names and to product groups. The path is built on the first call to GetDBPath and
 * then reused from a static field. TableNameDict and ProductGroupDict list the same 30 keys in the
 * same order, so a key found in one can also be looked up in the other.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.PmdDataLib.Database
{
    public static class DatabaseHelper
    {
        /// <summary>
        /// Null means the path has not been built yet, and GetDBPath fills it on its first call.
        /// </summary>
        private static string m_DBPath = null;
        public const string PmdDatabaseFilename = "PmdData.db";
        /// <summary>
        /// Combines the assembly's folder, the fixed "Resources" subfolder and PmdDatabaseFilename.
        /// For example, an assembly loaded from folder X gives X/Resources/PmdData.db. Whether the
        /// file exists is not checked.
        /// </summary>
        public static string GetDBPath()
        {
            if (m_DBPath == null)
            {
                m_DBPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DatabaseHelper).Assembly.Location), "Resources", PmdDatabaseFilename);
            }
            return m_DBPath;
        }

        /// <summary>
        /// Several keys share one table: "3RK" and "ET200" both map to "_ET200MS", and "5SU" and
        /// "5SV" both map to "_5SU". "3RV" maps to "_3RV2". Keys use the default case-sensitive
        /// string comparison.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> TableNameDict = new Dictionary<string, string>
        {
            { "3VA1", "_3VA1" },
            { "3VA2", "_3VA2" },
            { "3VA5", "_3VA5" },
            { "3VA6", "_3VA6" },
            { "3LD", "_3LD" },
            { "3NP1", "_3NP1" },
            { "3KF", "_3KF" },
            { "3NH", "_3NH" },
            { "3RV", "_3RV2" },
            { "5SY", "_5SY" },
            { "3RB2", "_3RB2" },
            { "3RB3", "_3RB3" },
            { "3RU", "_3RU" },
            { "3UF70", "_3UF70" },
            { "3UF71", "_3UF71" },
            { "3RT2", "_3RT2" },
            { "3RF", "_3RF" },
            { "3TF", "_3TF" },
            { "3NE", "_3NE" },
            { "3NA", "_3NA" },
            { "3RK", "_ET200MS" },
            { "ET200", "_ET200MS" },
            { "SITOP", "_Sitop" },
            { "CpdPowerSupply", "_PowerSupplyControlDevices" },
            { "SinamicsProtDev", "_SinamicsProtDev" },
            { "Export_IEC", "_MasterTable" },
            { "Export_UL", "_MasterTableUl" },
            { "TestData", "_TestData" },
            { "5SU", "_5SU" },
            { "5SV", "_5SU" }
        };

        /// <summary>
        /// Groups are coarser than tables. For example, "3VA1" through "3VA6" each keep their own
        /// table in TableNameDict but all map to Pmd3VA. A new key should be added to both
        /// dictionaries.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, PmdProductGroup> ProductGroupDict = new Dictionary<string, PmdProductGroup>
        {
            { "3VA1", PmdProductGroup.Pmd3VA },
            { "3VA2", PmdProductGroup.Pmd3VA },
            { "3VA5", PmdProductGroup.Pmd3VA },
            { "3VA6", PmdProductGroup.Pmd3VA },
            { "3LD", PmdProductGroup.Pmd3LD },
            { "3NP1", PmdProductGroup.Pmd3NP1 },
            { "3KF", PmdProductGroup.Pmd3KF },
            { "3NH", PmdProductGroup.Pmd3NH },
            { "3RV", PmdProductGroup.Pmd3RV },
            { "5SY", PmdProductGroup.Pmd5SY },
            { "3RB2", PmdProductGroup.Pmd3RB },
            { "3RB3", PmdProductGroup.Pmd3RB },
            { "3RU", PmdProductGroup.Pmd3RU },
            { "3UF70", PmdProductGroup.Pmd3UF },
            { "3UF71", PmdProductGroup.Pmd3UF },
            { "3RT2", PmdProductGroup.Pmd3RT},
            { "3RF", PmdProductGroup.Pmd3RF},
            { "3TF", PmdProductGroup.Pmd3TF },
            { "3NE", PmdProductGroup.Pmd3NE },
            { "3NA", PmdProductGroup.Pmd3NA },
            { "3RK", PmdProductGroup.PmdET200SPStarter },
            { "ET200", PmdProductGroup.PmdET200SPStarter },
            { "SITOP", PmdProductGroup.PmdSitop},
            { "CpdPowerSupply", PmdProductGroup.PmdSitopProtDev },
            { "SinamicsProtDev", PmdProductGroup.PmdSinamicsProtDev },
            { "Export_IEC", PmdProductGroup.PmdMasterTable },
            { "Export_UL", PmdProductGroup.PmdMasterTableUl },
            { "TestData", PmdProductGroup.PmdTestData },
            { "5SU", PmdProductGroup.Pmd5SU },
            { "5SV", PmdProductGroup.Pmd5SU }
        };
    }
}
