using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class PropertiesTransformer
{
    private readonly Stream _mappingsStream;
    private readonly Stream _valuesStream;
    private readonly UnitsCacheByPropertyKeys _unitsCacheByPropertyKeys;
    /// <summary>
    /// Filled by ReadInternal from the key lines before any triple is processed, then read by
    /// DataAction to attach a unit to every value; Add throws if a key line repeats.
    /// </summary>
    private readonly Dictionary<string, Unit> _keyToUnit = [];

    public PropertiesTransformer(Stream mappingsStream, Stream valuesStream, UnitsCacheByPropertyKeys unitsCacheByPropertyKeys)
    {
        _mappingsStream = mappingsStream;
        _valuesStream = valuesStream;
        _unitsCacheByPropertyKeys = unitsCacheByPropertyKeys;
    }

    /// <summary>
    /// Yields lines lazily until the reader reports end of stream, so lines are pulled only as the
    /// enumerator in ReadInternal advances.
    /// </summary>
    private static IEnumerable<string> GetLines(Stream stream)
    {
        var sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
            yield return sr.ReadLine()!;
        }
    }

    /// <summary>
    /// Returns the attribute's value interned, so repeated values share one string instance; a
    /// missing attribute throws InvalidDataException.
    /// </summary>
    private static string GetString(XElement element, string attribute)
    {
        var data = element.Attribute(attribute);
        if (data == null)
        {
            throw new InvalidDataException();
        }
        return string.Intern(data.Value);
    }

    /// <summary>
    /// Splits a comma list into indices, each parsed like ToUInt64. For "1,2" this gives [1, 2],
    /// and "12" gives 64*1+2 = 66. The value after the last comma is always added, so an empty
    /// string yields [0] and a trailing comma adds a 0.
    /// </summary>
    private static IReadOnlyList<int> GetUInt64List(string list)
    {
        var ints = new List<int>();
        var current = 0;
        for (var i = 0; i < list.Length; i++)
        {
            if (list[i] == ',')
            {
                ints.Add(current);
                current = 0;
            }
            else
            {
                current = 64 * current + (list[i] - '0');
            }
        }
        ints.Add(current);
        return ints;
    }


    public Dictionary<string, IList<PropertyValueObject>> Read()
    {
        // FactoryMethod creates the dictionary with capacity equal to the id count before any
        // DataAction call; Add throws if two triples name the same id.
        Dictionary<string, IList<PropertyValueObject>>? data = null;
        void FactoryMethod(int count)
        {
            data = new(count);
        }

        void DataAction(string id, IReadOnlyList<string> keys, IReadOnlyList<string> values)
        {
            // Zip pairs keys and values by position and stops at the shorter list; each value is
            // converted with the unit found for its key.
            var values2 = keys.Zip(values, (k, v) =>
                new PropertyValueObject(id, k, v.As(_keyToUnit[k]))
            ).ToList();
            data!.Add(id, values2);
        }

        ReadInternal(FactoryMethod, DataAction);
        return data!;
    }

    private void ReadInternal(Action<int> factoryMethod, Action<string, IReadOnlyList<string>, IReadOnlyList<string>> dataAction)
    {
        var ids = new List<string>();
        var valueList = new List<string>();
        foreach (var e in XElement.Load(_valuesStream).Descendants())
        {
            if (e.Name == "V")
            {
                valueList.Add(GetString(e, "v"));
            }
            if (e.Name == "I")
            {
                ids.Add(GetString(e, "i"));
            }
        }

        factoryMethod(ids.Count);
        {
            using var enumerator = GetLines(_mappingsStream).GetEnumerator();

            // The first MoveNext lands on the first line, which is skipped. The second through
            // fifth lines give the counts of keys, key groups, value groups and triples.
            enumerator.MoveNext();
            enumerator.MoveNext();
            var keysCount = ToUInt64(enumerator.Current);
            enumerator.MoveNext();
            var mlfbsCount = ToUInt64(enumerator.Current);
            enumerator.MoveNext();
            var valuesCount = ToUInt64(enumerator.Current);
            enumerator.MoveNext();
            var keysMlfbsValuesLinesCount = ToUInt64(enumerator.Current);

            var keyList = new List<string>(keysCount);
            for (var i = 0; i < keysCount; i++)
            {
                enumerator.MoveNext();
                // Each key is interned, and its unit name from the units cache is parsed once
                // here, so DataAction only needs a dictionary lookup.
                var key = string.Intern(enumerator.Current);
                keyList.Add(key);
                var unit = Unit.ParseName(_unitsCacheByPropertyKeys.Cache[key]);
                _keyToUnit.Add(key, unit);
            }

            // Each key-group line is a comma list of indices into keyList; with keys [a, b, c],
            // "0,2" gives [a, c].
            var keyGroups = new List<List<string>>(mlfbsCount);
            for (var i = 0; i < mlfbsCount; i++)
            {
                enumerator.MoveNext();
                keyGroups.Add(GetUInt64List(enumerator.Current)
                    .Select(j => keyList[j])
                    .ToList());
            }

            // Value-group lines work the same way but index the value list read from the XML.
            var valueGroups = new List<List<string>>(valuesCount);
            for (var i = 0; i < valuesCount; i++)
            {
                enumerator.MoveNext();
                valueGroups.Add(GetUInt64List(enumerator.Current)
                    .Select(j => valueList[j])
                    .ToList());
            }

            for (var i = 0; i < keysMlfbsValuesLinesCount; i++)
            {
                enumerator.MoveNext();
                // A triple line holds three '+'-separated indices, for the id, the key group and
                // the value group; "1+0+3" sends ids[1] with keyGroups[0] and valueGroups[3].
                var triple = enumerator.Current.Split('+');
                var idIndex = ToUInt64(triple[0]);
                var mlfbsIndex = ToUInt64(triple[1]);
                var valuesIndex = ToUInt64(triple[2]);

                var id = ids[idIndex];
                var mlfbs = keyGroups[mlfbsIndex];
                var values = valueGroups[valuesIndex];
                dataAction(id, mlfbs, values);
            }
        }
    }

    /// <summary>
    /// Multiplies the running value by 64 and adds each character's offset from '0', so "2" gives
    /// 2, "10" gives 64 and an empty string gives 0.
    /// </summary>
    private static int ToUInt64(string value)
    {
        var current = 0;
        for (var i = 0; i < value.Length; i++)
        {
            current = 64 * current + (value[i] - '0');
        }
        return current;
    }

    /// <summary>
    /// Ordering uses Index only; Id plays no part in comparison.
    /// </summary>
    internal class Key : IComparable<Key>, IComparable
    {
        public readonly string Id;
        public readonly int Index;

        public Key(int index, string id)
        {
            Index = index;
            Id = id;
        }

        public int CompareTo(Key? other)
        {
            return Index.CompareTo(other!.Index);
        }

        /// <summary>
        /// Puts null first by returning 1 and throws ArgumentException for any object that is not a
        /// Key.
        /// </summary>
        public int CompareTo(object? obj)
        {
            if (obj == null)
                return 1;
            if (obj is not Key)
            {
                throw new ArgumentException("Object must be of type Key");
            }

            return CompareTo((Key)obj);
        }
    }

    /// <summary>
    /// Follows the same ordering rules as Key: by Index, with null first in the non-generic
    /// overload and ArgumentException for other types.
    /// </summary>
    internal class Mlfb : IComparable<Mlfb>, IComparable
    {
        public readonly string Id;
        public readonly int Index;

        public Mlfb(int index, string id)
        {
            Index = index;
            Id = id;
        }

        public int CompareTo(Mlfb? other)
        {
            return Index.CompareTo(other!.Index);
        }

        public int CompareTo(object? obj)
        {
            if (obj == null)
                return 1;
            if (obj is not Mlfb)
            {
                throw new ArgumentException("Object must be of type Mlfb");
            }

            return CompareTo((Mlfb)obj);
        }
    }
}
