// Stand-in for the Stimulsoft report engine (Stimulsoft.Report.Dictionary), written from its callers: the report
// dictionary with its business objects and their columns. A business object reads its values from the data that the
// program registered with StiReport.RegBusinessObject under the same name (a nested one from the current value of
// its parent), as the engine does while it renders.
using System.Collections;
using System.Reflection;

namespace Stimulsoft.Report.Dictionary
{
    public class StiDataColumn
    {
        public StiDataColumn(string nameInSource, string name, string alias, Type type) : this(nameInSource, name, alias, type, null) { }
        public StiDataColumn(string nameInSource, string name, string alias, Type type, string key)
        {
            NameInSource = nameInSource; Name = name; Alias = alias; Type = type; Key = key;
        }
        public string NameInSource { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public Type Type { get; set; }
        public string Key { get; set; }
    }

    public class StiDataColumnsCollection : List<StiDataColumn>
    {
        public void AddRange(StiDataColumn[] columns) => base.AddRange(columns);
    }

    public class StiBusinessObjectsCollection : List<StiBusinessObject>
    {
        private readonly StiDictionary _dictionary;
        private readonly StiBusinessObject _parent;
        public StiBusinessObjectsCollection(StiDictionary dictionary, StiBusinessObject parent) { _dictionary = dictionary; _parent = parent; }

        public new void Add(StiBusinessObject businessObject)
        {
            businessObject.ParentBusinessObject = _parent;
            businessObject.Dictionary = _dictionary ?? _parent?.Dictionary;
            base.Add(businessObject);
        }

        public StiBusinessObject this[string name] => Find(b => b.Name == name);
    }

    public class StiBusinessObject
    {
        public StiBusinessObject() : this("", "", "", System.Guid.NewGuid().ToString("N")) { }
        public StiBusinessObject(string category, string name, string alias, string guid) : this(category, name, alias, guid, null) { }
        public StiBusinessObject(string category, string name, string alias, string guid, string key)
        {
            Category = category; Name = name; Alias = alias; Guid = guid; Key = key;
            BusinessObjects = new StiBusinessObjectsCollection(null, this);
        }

        public string Category { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Guid { get; set; }
        public string Key { get; set; }
        public StiDataColumnsCollection Columns { get; } = new StiDataColumnsCollection();
        public StiBusinessObjectsCollection BusinessObjects { get; }
        public StiBusinessObject ParentBusinessObject { get; internal set; }
        public StiDictionary Dictionary { get; internal set; }

        /// <summary>Index of the current row when the data is a list.</summary>
        public int Position { get; set; }

        /// <summary>The registered data of this business object (a list or a single object).</summary>
        public object BusinessObjectValue
        {
            get
            {
                if (ParentBusinessObject != null)
                    return ReadMember(ParentBusinessObject.Current, Name);
                var store = Dictionary?.Report?.BusinessObjectsStore;
                return store?.FirstOrDefault(d => d.Name == Name)?.BusinessObjectValue;
            }
        }

        /// <summary>The current row: the item at Position of a list, or the object itself.</summary>
        public object Current
        {
            get
            {
                object value = BusinessObjectValue;
                if (value is IEnumerable list and not string)
                    return list.Cast<object>().Skip(Position).FirstOrDefault();
                return value;
            }
        }

        public int Count => BusinessObjectValue switch
        {
            null => 0,
            string => 1,
            IEnumerable list => list.Cast<object>().Count(),
            _ => 1,
        };

        /// <summary>Value of the named column in the current row.</summary>
        public object this[string name] => ReadMember(Current, name);

        private static object ReadMember(object source, string name)
        {
            if (source == null) return null;
            if (source is IDictionary dictionary) return dictionary.Contains(name) ? dictionary[name] : null;
            var type = source.GetType();
            // A property that hides a base one of the same name ('new') is read, as the engine reads it.
            for (var declaring = type; declaring != null; declaring = declaring.BaseType)
            {
                var property = declaring.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0) return property.GetValue(source);
            }
            return type.GetField(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(source);
        }
    }

    public class StiDictionary
    {
        public StiDictionary(StiReport report)
        {
            Report = report;
            BusinessObjects = new StiBusinessObjectsCollection(this, null);
        }

        public StiReport Report { get; }
        public StiBusinessObjectsCollection BusinessObjects { get; }

        /// <summary>Adds a business object to the dictionary for every registered data object that it does not
        /// describe yet, so that the report can reach it by name. The stand-in adds no columns (maxLevel unused).</summary>
        public void SynchronizeBusinessObjects(int maxLevel)
        {
            foreach (var data in Report.BusinessObjectsStore.Where(d => BusinessObjects[d.Name] == null))
                BusinessObjects.Add(new StiBusinessObject(data.Category, data.Name, data.Alias, System.Guid.NewGuid().ToString("N")));
        }
    }

    /// <summary>Data registered with the report: a business object's value under its name.</summary>
    public class StiBusinessObjectData
    {
        public StiBusinessObjectData(string category, string name, string alias, object value)
        {
            Category = category; Name = name; Alias = alias; BusinessObjectValue = value;
        }
        public string Category { get; }
        public string Name { get; }
        public string Alias { get; }
        public object BusinessObjectValue { get; }
    }

    /// <summary>A data source whose rows the program supplies at run time.</summary>
    public class StiUserSource
    {
        public StiUserSource(string nameInSource, string name, string alias, string key)
        {
            NameInSource = nameInSource; Name = name; Alias = alias; Key = key;
        }
        public string NameInSource { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Key { get; set; }
        public StiDataColumnsCollection Columns { get; } = new StiDataColumnsCollection();
    }

    public static class StiFunctionsDateTime
    {
        public static long Year(DateTime date) => date.Year;
    }
}
