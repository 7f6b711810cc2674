/*
 * Builds the Mlfb-to-property lookup from two files read through PropertiesTransformer, removes
 * ignored ids, then appends properties supplied by the data source extension. The result is held
 * in a static field shared by every instance and guarded by a static lock, so the first GetContent
 * call on any instance builds it and later calls return the same dictionary. Clear sets that
 * static field to null before clearing the base, so the next GetContent rebuilds it from the
 * files.
 */
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class PropertiesCacheById : XmlDatabaseServiceCache<Dictionary<string, IList<PropertyValueObject>>>
    {
        private const string BaseFolder = @"ApplicationData\Other";
        private const string MappingsFileName = "Properties_Mappings.txt";
        private const string ValuesFileName = "Properties_Values.xml";
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Static, so one built dictionary serves all instances; null means it has not been built
        /// yet.
        /// </summary>
        private static Dictionary<string, IList<PropertyValueObject>> _staticCache;
        private readonly IDataSourceExtension _dataSourceExtension;
        private readonly UnitsCacheByPropertyKeys _unitsCacheByPropertyKeys;

        public PropertiesCacheById(IXmlResourceService xmlResourceService, UnitsCacheByPropertyKeys unitsCacheByPropertyKeys, IDataSourceExtension dataSourceExtension, IReadOnlyCollection<string> ignoredIds)
            : base(xmlResourceService, ignoredIds)
        {
            _unitsCacheByPropertyKeys = unitsCacheByPropertyKeys;
            _dataSourceExtension = dataSourceExtension;
        }

        public override void Clear()
        {
            _staticCache = null;
            base.Clear();
        }

        protected override Dictionary<string, IList<PropertyValueObject>> GetContent()
        {
            lock (SyncRoot)
            {
                if (_staticCache != null)
                {
                    return _staticCache;
                }

                Dictionary<string, IList<PropertyValueObject>> properties = GetNativeData(_unitsCacheByPropertyKeys);

                // The ignored-id filter runs on the keys of the file data only; extension
                // properties are added afterwards and are not filtered.
                var filteredProperties = FilterByIgnoredIds(properties, item => item.Key)
                    .ToDictionary(item => item.Key, item => item.Value);

                foreach (var property in _dataSourceExtension.GetProperties())
                {
                    var (mlfb, unitValueGroup, value) = property;
                    var internedMlfb = GetInterned(mlfb);
                    // An Mlfb that the files do not list gets a new empty list here, so an
                    // extension entry can add a key that was absent; for example, an unknown M1
                    // ends up with one property.
                    if (!filteredProperties.ContainsKey(internedMlfb))
                    {
                        filteredProperties.Add(internedMlfb, new List<PropertyValueObject>());
                    }

                    var unit = GetInterned(unitValueGroup);
                    filteredProperties[internedMlfb].Add(new PropertyValueObject(internedMlfb, unit, value));
                }

                foreach (var values in filteredProperties.Values.OfType<List<PropertyValueObject>>())
                {
                    values.TrimExcess();
                }

                _staticCache = filteredProperties;
                return _staticCache;
            }
        }

        protected Dictionary<string, IList<PropertyValueObject>> GetNativeData(UnitsCacheByPropertyKeys propertyCache)
        {
            string mappingsPath = XmlResourceService.GetLocation(MappingsFileName, BaseFolder);
            string valuesPath = XmlResourceService.GetLocation(ValuesFileName, BaseFolder);

            // Both streams are disposed when the using blocks exit, so Read must finish consuming
            // them before it returns.
            using (var mappings = System.IO.File.OpenRead(mappingsPath))
            using (var values = System.IO.File.OpenRead(valuesPath))
            {
                var catalog = new PropertiesTransformer(mappings, values, propertyCache);
                return catalog.Read();
            }
        }
    }
}
