/*
 * Serves product master data: it reads single values, value lists and order-number lists from one
 * relational database per database path, opened lazily and kept open until DisposeOpenDatabases.
 * Value lookups go through two static caches, one keyed by descriptor and then order number, and
 * one keyed by the name's text and then order number. Name-based lookups call
 * PmdProducts.GetPmdDescr, which calls back into GetPmdProductGroup to turn an order-number prefix
 * into a product group. All state is static and shared by every caller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Logger = Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.PmdDataLib.Database;

namespace Siemens.Dalrilin.PmdDataLib.Common
{
    public static class PmdHelper
    {
        public static IEnumerable<string> GetPmdMlfbs(string mlfbRegex)
        {
            // Defaults to filtering the table by the regex rather than returning every row.
            return GetPmdMlfbs(mlfbRegex, false);
        }

        public static IEnumerable<string> GetPmdMlfbs(string mlfbRegex, bool deliverAllMlfbs)
        {
            // The database is opened or fetched even when the regex is empty and no query follows.
            PmdDatabaseRelational pmdDB = GetPmdDataBase();
            IEnumerable<string> mlfbList = new List<string>();
            // A null or empty regex yields an empty list.
            if (!string.IsNullOrEmpty(mlfbRegex))
            {
                // The table is picked from the regex in both branches, so the regex still decides
                // the table when all its order numbers are returned.
                string tableName = pmdDB.GetTableName(mlfbRegex);
                if (deliverAllMlfbs)
                    mlfbList = pmdDB.GetAllMlfbs(tableName);
                else
                    mlfbList = pmdDB.GetAllMlfbs(tableName, mlfbRegex);
            }
            return mlfbList;
        }

        public static IList<string> GetAllMlfbsMatchingPmdValues(PmdDescr pmdDescr, string regex, bool matchStartsWith)
        {
            return GetAllMatchingItems(pmdDescr, regex, ReturnItemType.Mlfb, matchStartsWith);
        }

        public enum ReturnItemType
        {
            Value,
            Mlfb
        }

        public static IList<string> GetAllMatchingItems(PmdDescr pmdDescr, string searchValue, ReturnItemType returnItemType, bool matchStartsWith)
        {
            // A null descriptor or an empty search value returns an empty array without touching
            // the database.
            if (pmdDescr == null || string.IsNullOrEmpty(searchValue))
                return Array.Empty<string>();
    
            return GetPmdDataBase().GetAllMatchingItemsUsingDbFunction(pmdDescr, searchValue, returnItemType, matchStartsWith);
        }  
        
        public static IList<PmdValue> GetAllItems(PmdDescr pmdDescr)
        {
            var results = GetPmdDataBase().GetAllItems(pmdDescr);
            
            return CreatePmdValueResultList(pmdDescr, results);
        }

        /// <summary>
        /// Pairs the values of two descriptors by row position, so the i-th value of the first
        /// column becomes the key of the i-th value of the second. ToDictionary throws if two keys
        /// from the first column compare equal.
        /// </summary>
        public static Dictionary<PmdValue, PmdValue> GetAllItems(PmdDescr pmdDescr1, PmdDescr pmdDescr2)
        {
            var pmdDatabase = GetPmdDataBase();
            var results1 = pmdDatabase.GetAllItems(pmdDescr1);
            var results2 = pmdDatabase.GetAllItems(pmdDescr2);
            
            // Unequal row counts would leave rows unpaired, so they throw instead.
            if (results1.Count != results2.Count)
                throw new InvalidProgramException($"Table Rows must be equal");
            
            var results1Pmd = CreatePmdValueResultList(pmdDescr1, results1);
            var results2Pmd = CreatePmdValueResultList(pmdDescr2, results2);
            var zipped = results1Pmd.Zip(results2Pmd, (k,v)=> new {k,v}).ToDictionary(x => x.k, v => v.v);
            
            return zipped;
        }

        public static IReadOnlyList<string> GetAllExactMatchingItems(PmdDescr pmdDescr, string searchValue, ReturnItemType returnItemType)
        {
            if (pmdDescr == null || string.IsNullOrEmpty(searchValue))
                return Array.Empty<string>();
    
            return GetPmdDataBase().GetAllExactMatchingItems(pmdDescr, searchValue, returnItemType);
        }

        public static PmdValue GetPmdValue(string mlfb, PmdDescr pmdDescr)
        {
            if (pmdDescr == null)
                return null;

            // GetOrAdd stores whatever the factory returns, including null, so an order number
            // with no value is not queried again for this descriptor. The static lambda takes the
            // descriptor as state instead of capturing it.
            var cache = m_PmdDescrToValueCache.GetOrAdd(pmdDescr, _ => new ConcurrentDictionary<string, PmdValue>());
            return cache.GetOrAdd(mlfb, static (s, v) =>
            {
                var db = GetPmdDataBase();
                return GetPmdValueInternal(s, v, db);
            }, pmdDescr);
        }
        
        /// <summary>
        /// Shares the cache with the overload above, so a value already cached is returned
        /// whichever database is passed; the given database is used only on a cache miss.
        /// </summary>
        public static PmdValue GetPmdValue(string mlfb, PmdDescr pmdDescr, PmdDatabaseRelational initializedDb)
        {
            if (pmdDescr == null)
                return null;
            var cache = m_PmdDescrToValueCache.GetOrAdd(pmdDescr, _ => new ConcurrentDictionary<string, PmdValue>());
            return cache.GetOrAdd(mlfb, static (s, parameters) =>
                {
                   return GetPmdValueInternal(s, parameters.pmdDescr, parameters.initializedDb);
                }, (pmdDescr, initializedDb));
        }
        
        public static PmdValue GetPmdValue(string mlfb, PmdName pmdName)
        {
            ArgumentValidator.AssertNotNull(() => mlfb);
            
            // Cached by the name's string form, separately from the descriptor cache, which is
            // still filled by the GetPmdValue call below on a miss.
            var valueCache = m_PmdNameToValueCache.GetOrAdd(pmdName.ToString(), _ => new ConcurrentDictionary<string, PmdValue>());

            // "MT" order numbers are cached under "MT" plus the stripped number, which also
            // resolves the descriptor. Replace removes every "MT" in the string, not only the
            // leading one.
            if (mlfb.StartsWith("MT"))
            {
                mlfb = mlfb.Replace("MT", "");
                // Both branches share one cache per name, but this branch keys by the
                // "MT"-prefixed number, so "MTx" and "x" land on separate entries.
                return valueCache.GetOrAdd("MT" + mlfb, static (v, x) =>
                {
                    // Example: "MTUl3RV" becomes "Ul3RV" and is keyed as "MTUl3RV". The longest
                    // prefix "MTUl" selects the master table UL group, and the value is then read
                    // for "Ul3RV" through Substring(2). GetPmdDescr throws if the group has no
                    // descriptor for the name.
                    var mtPmdDescr = PmdProducts.GetPmdDescr(v, x);
                    return mtPmdDescr == null ? null : GetPmdValue(v.Substring(2), mtPmdDescr);
                }, pmdName);
            }
            
            return valueCache.GetOrAdd(mlfb, static (v, x) =>
            {
                // A null descriptor, which GetPmdDescr returns when the prefix matches no group,
                // is cached as a null value.
                var pmdDescr = PmdProducts.GetPmdDescr(v, x);
                return pmdDescr == null ? null : GetPmdValue(v, pmdDescr);
            }, pmdName);
        }

        private static readonly ConcurrentDictionary<PmdDescr, ConcurrentDictionary<string, PmdValue>>
            m_PmdDescrToValueCache = new();

        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, PmdValue>>
            m_PmdNameToValueCache = new();

        /// <summary>
        /// One open database per path string returned by DatabaseHelper.GetDBPath.
        /// </summary>
        private static readonly ConcurrentDictionary<string, PmdDatabaseRelational> m_DbPathToDB = new();

        public static PmdProductGroup GetPmdProductGroup(string mlfb)
        {
            if (mlfb == null)
                return PmdProductGroup.None;

            // Leading '^' anchors are removed so regex patterns resolve like plain order numbers.
            mlfb = mlfb.TrimStart('^');

            // Sorting by key length lets a longer prefix win over a shorter one. For example,
            // "MTUl..." maps to the UL master table and not to "MT". Matching ignores case. When
            // nothing matches, FirstOrDefault yields a default pair whose Value is
            // default(PmdProductGroup).
            var group  = PmdProductGroupToMlfbStart
                .OrderByDescending(kv => kv.Key.Length)
                .FirstOrDefault(kv => mlfb.StartsWith(kv.Key, System.StringComparison.InvariantCultureIgnoreCase))
                .Value;

            if (group == PmdProductGroup.None)
                Logger.CPDLogger.Warn("Product group not found", true, true);

            return group;
        }

        /// <summary>
        /// Several prefixes share a group: "6EP" and "6ES" both map to Sitop, and "5SV" maps to the
        /// 5SU group.
        /// </summary>
        public static readonly ImmutableDictionary<string, PmdProductGroup> PmdProductGroupToMlfbStart =
            CreateImmutableProductGroupDictionary();

        /// <summary>
        /// Makes the path read and the lazy open in GetPmdDataBase one step.
        /// </summary>
        private static readonly object m_Lock = new();

        public static void DisposeOpenDatabases()
        {
            // Every cached database is disposed and dropped, so the next query opens a new one.
            // The value caches keep their entries.
            foreach (var pmdDB in m_DbPathToDB.Values)
                pmdDB.Dispose();
            m_DbPathToDB.Clear();
        }

        private static ImmutableDictionary<string, PmdProductGroup> CreateImmutableProductGroupDictionary()
        {
            return ImmutableDictionary.CreateRange(new[]
                {
                    KeyValuePair.Create("3KF", PmdProductGroup.Pmd3KF),
                    KeyValuePair.Create("3LD", PmdProductGroup.Pmd3LD),
                    KeyValuePair.Create("3NH", PmdProductGroup.Pmd3NH),
                    KeyValuePair.Create("3NE", PmdProductGroup.Pmd3NE),
                    KeyValuePair.Create("3NP1", PmdProductGroup.Pmd3NP1),
                    KeyValuePair.Create("3RF", PmdProductGroup.Pmd3RF),
                    KeyValuePair.Create("3RB", PmdProductGroup.Pmd3RB),
                    KeyValuePair.Create("3RU", PmdProductGroup.Pmd3RU),
                    KeyValuePair.Create("3RT", PmdProductGroup.Pmd3RT),
                    KeyValuePair.Create("3TF", PmdProductGroup.Pmd3TF),
                    KeyValuePair.Create("3RV", PmdProductGroup.Pmd3RV),
                    KeyValuePair.Create("3UF", PmdProductGroup.Pmd3UF),
                    KeyValuePair.Create("3VA", PmdProductGroup.Pmd3VA),
                    KeyValuePair.Create("5SY", PmdProductGroup.Pmd5SY),
                    KeyValuePair.Create("5SU", PmdProductGroup.Pmd5SU),
                    KeyValuePair.Create("3NA", PmdProductGroup.Pmd3NA),
                    KeyValuePair.Create("3RK", PmdProductGroup.PmdET200SPStarter),
                    KeyValuePair.Create("6EP", PmdProductGroup.PmdSitop),
                    KeyValuePair.Create("6ES", PmdProductGroup.PmdSitop),
                    KeyValuePair.Create("MT", PmdProductGroup.PmdMasterTable),
                    KeyValuePair.Create("MTUl", PmdProductGroup.PmdMasterTableUl),
                    KeyValuePair.Create("5SV", PmdProductGroup.Pmd5SU),
                }
            );
        }

        private static PmdDatabaseRelational GetPmdDataBase()
        {
            lock (m_Lock)
            {
                // The path is read on every call, so a changed path opens a further database while
                // the earlier one stays in the dictionary.
                var path = DatabaseHelper.GetDBPath();
                return m_DbPathToDB.GetOrAdd(path, dbPath =>
                {
                    var pmdDb = new PmdDatabaseRelational();
                    pmdDb.Initialize(dbPath, true);
                    return pmdDb;
                });
            }
        }

        private static PmdValue GetPmdValueInternal(string mlfb, PmdDescr pmdDescr, PmdDatabaseRelational db)
        {
            PmdValueType valueType = pmdDescr.Type;
            // Empty and no-data descriptors give null, which callers cache. The five data types
            // share one read, and any other type throws NotSupportedException.
            switch (valueType)
            {
                case PmdValueType.None:
                case PmdValueType.PmdEmpty:
                case PmdValueType.PmdNoData:
                    return null;
                case PmdValueType.PmdBool:
                    return CreatePmdValue(mlfb, pmdDescr, db);
                case PmdValueType.PmdDouble:
                    return CreatePmdValue(mlfb, pmdDescr, db);
                case PmdValueType.PmdInt:
                    return CreatePmdValue(mlfb, pmdDescr, db);
                case PmdValueType.PmdEnum:
                    return CreatePmdValue(mlfb, pmdDescr, db);
                case PmdValueType.PmdString:
                    return CreatePmdValue(mlfb, pmdDescr, db);
                default:
                    throw new NotSupportedException("PmdValueType " + pmdDescr.Type.ToString() +
                                                    " is not defined!");
            }
        }

        private static PmdValue CreatePmdValue(string mlfb, PmdDescr pmdDescr, PmdDatabaseRelational db)
        {
            // The raw value is read as a string and converted according to the descriptor by
            // PmdValueFactory.
            return PmdValueFactory.Create(db.GetPmdValue<string>(mlfb, pmdDescr), pmdDescr);
        }
        
        /// <summary>
        /// Keeps the database row order, which the two-descriptor GetAllItems relies on when
        /// zipping.
        /// </summary>
        private static List<PmdValue> CreatePmdValueResultList(PmdDescr pmdDescr, IList<string> results1)
        {
            var results1Pmd = new List<PmdValue>();

            foreach (var dbStr in results1)
            {   PmdValue pmdValue = PmdValueFactory.Create(dbStr, pmdDescr);
                results1Pmd.Add(pmdValue);
            }

            return results1Pmd;
        }
    }
}
