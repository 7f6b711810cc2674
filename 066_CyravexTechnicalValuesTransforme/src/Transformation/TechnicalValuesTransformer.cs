/*
 * Compresses per-mlfb technical values into two files and reads them back. Minifying fills a
 * TechnicalValuesCache and writes each distinct value with its unit to an XML values file in index
 * order. It then writes a text mappings file: four base-64 counts, the key names, each distinct
 * key-presence pattern once, and one row per mlfb naming its pattern and value indices.
 * ReadInternal walks that layout line by line and passes each row to a callback, which Read and
 * ReadCompound use to fill their own dictionaries. Numbers use the base-64 text of UIntToString64,
 * parsed by ToUInt64 and GetUInt64List.
 */
using System.Collections;
using System.Text;
using System.Xml.Linq;
using Cyravex.Collections;
using Cyravex.Shared.Units;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

namespace Cyravex.TechnicalValuesTransformer.Core.Transformation;

internal class TechnicalValuesTransformer : ITechnicalValuesTransformer
{
    /// <summary>
    /// Separates numbers inside a list. Base-64 digits run from '0' (48) to 'o' (111), so neither
    /// ',' nor the '+' row separator can appear inside a digit.
    /// </summary>
    private const char SEPARATOR = ',';
    /// <summary>
    /// Prefixes of a stored pattern line: ')' means comma-separated decimal 32-bit words, and '('
    /// means a comma-separated base-64 list of set key indices.
    /// </summary>
    private const char FILTER = ')';
    private const char LIST64 = '(';
    /// <summary>
    /// Attribute names of a V element in the values file: the value text and the unit name.
    /// </summary>
    private const string VALUE = "v";
    private const string UNIT = "u";

    private readonly Action<string> _messageCallback;

    public TechnicalValuesTransformer(Action<string> messageCallback)
    {
        _messageCallback = messageCallback;
    }

    /// <summary>
    /// Creates a list of bool for every key in the given keys.
    /// Returns true if the value is set in the given data, false otherwise.
    /// </summary>
    /// <param name="data">Set of data.</param>
    /// <param name="keys">All existing keys.</param>
    /// <param name="mlfb">Mlfb.</param>
    /// <returns>A list of bool as representation of the respective key is set within the data.</returns>
    private static bool[] CreateBitArray(CompoundDictionary<string, string, ValueWithUnit> data, IEnumerable<string> keys, string mlfb)
    {
        return keys.Select(k => data.ContainsKey(k, mlfb)).ToArray();
    }

    private TechnicalValuesCache CreateCacheFromReader(IEnumerable<ITechnicalValueWithUnit> technicalValues)
    {
        TechnicalValuesCache valuesCache = new TechnicalValuesCache();
        valuesCache.AddToCache(technicalValues);
        return valuesCache;
    }

    /// <summary>
    /// Builds the mappings text. Patterns are written ordered by id, so the n-th pattern line is
    /// the one that rows reference as n, and the reader relies on that position.
    /// </summary>
    private StringBuilder CreateMappingContent(TechnicalValuesCache valuesCache, IReadOnlyCollection<MlfbTechValue> mlfbElements, Dictionary<BitArray, int> uniqueBitArrays)
    {
        StringBuilder sb = new StringBuilder();

        // Header of four base-64 counts, which ReadInternal reads in this order as map capacity,
        // key count, pattern count and row count.
        sb.AppendLine(UIntToString64(valuesCache.Count));
        sb.AppendLine(UIntToString64(valuesCache.Keys.Count));
        sb.AppendLine(UIntToString64(uniqueBitArrays.Count));
        sb.AppendLine(UIntToString64(mlfbElements.Count));
        // Key names in cache order. A pattern's bit i and a row's i-th value both refer to the key
        // at this position.
        foreach (string key in valuesCache.Keys)
        {
            sb.AppendLine(key);
        }

        foreach (BitArray bitArray in uniqueBitArrays.OrderBy(x => x.Value).Select(x => x.Key))
        {
            // BitArray.CopyTo packs 32 bits per int, so for example 70 keys need ceil(70/32) = 3
            // ints.
            int uintLength = (int)Math.Ceiling((double)bitArray.Length / 32);
            int[] ints = new int[uintLength];
            bitArray.CopyTo(ints, 0);
            string rawText = string.Join(",", ints);

            List<int> keyIndices = GetKeyIndices(bitArray.Cast<bool>()).ToList();
            string textFormat64 = string.Join(",", keyIndices.Select(UIntToString64));

            // With 3 words the threshold is 3 * 0.8 = 2.4. Up to 2 set bits are written as an
            // index list such as "(0,15" (keys 0 and 69); otherwise the raw words are written.
            if (ints.Length * 0.8 > keyIndices.Count)
            {
                sb.AppendLine("(" + textFormat64);
            }
            else
            {
                sb.AppendLine(")" + rawText);
            }

        }

        // One row per mlfb: name, pattern id and value indices joined by '+', which ReadInternal
        // splits.
        foreach (MlfbTechValue mlfbElement in mlfbElements)
        {
            sb.AppendLine($"{mlfbElement.Mlfb}+{UIntToString64(mlfbElement.Bit)}+{mlfbElement.Values}");
        }

        return sb;
    }

    /// <summary>
    /// Assigns each mlfb a shared key-presence pattern and lists its value indices. Patterns are
    /// spread over 64 buckets by their first six bits, so a new pattern is compared only with
    /// patterns that start the same way.
    /// </summary>
    private List<MlfbTechValue> CreateNewData(TechnicalValuesCache valuesCache, out Dictionary<BitArray, int> uniqueBitArrays)
    {
        // Mlfbs are processed in cache index order, so rows are emitted in that order.
        IEnumerable<string> mlfbs = valuesCache.MlfbsWithIndex.OrderBy(m => m.Value).Select(m => m.Key);
        List<List<BitArray>> bitArrays = Enumerable.Range(0, 64).Select(_ => new List<BitArray>()).ToList();
        uniqueBitArrays = new Dictionary<BitArray, int>();

        List<MlfbTechValue> mlfbValues = new List<MlfbTechValue>();

        foreach (string mlfb in mlfbs)
        {
            // Holds one bool per cache key, true where this mlfb has a value. Every array has the
            // key count as its length, which the element-wise comparison below relies on.
            bool[] filterArray = CreateBitArray(valuesCache.Data, valuesCache.Keys, mlfb);
            BitArray techBitArray = new BitArray(filterArray);
            // The bucket is bits 0 to 5 read as an int. For example, keys 0 and 2 present give
            // 0b101 = 5; with fewer than six keys, only the existing bits count.
            int key = 0;

            // first 6 entries are used to generate the key
            for (int i = 0; i < 6 && i < techBitArray.Length; i++)
            {
                if (techBitArray[i])
                {
                    key |= 1 << i;
                }
            }

            List<BitArray> dedicatedBitArrays = bitArrays[key];

            bool techBitsFound = false;
            foreach (BitArray bits in dedicatedBitArrays)
            {
                bool correctTechBitsFound = true;
                for (int i = 0; i < bits.Length; i++)
                {
                    if (bits[i] != filterArray[i])
                    {
                        correctTechBitsFound = false;
                        break;
                    }
                }

                if (correctTechBitsFound)
                {
                    techBitsFound = true;
                    // Reuses the stored instance. BitArray does not override equality, so the
                    // dictionary lookup below finds the id only by reference.
                    techBitArray = bits;
                    break;
                }
            }

            if (!techBitsFound)
            {
                // Ids are given in first-seen order from 0, matching the order in which patterns
                // are written.
                int id = uniqueBitArrays.Count;
                uniqueBitArrays.Add(techBitArray, id);
                dedicatedBitArrays.Add(techBitArray);
            }

            int inUint = uniqueBitArrays[techBitArray];
            // For a bool array this resolves to the IReadOnlyList overload. Each set key index is
            // mapped through Data to this mlfb's value, then to that value's index in the values
            // file.
            IEnumerable<int> indices = GetKeyIndices(filterArray);
            IEnumerable<string> techBits = indices.Select(i => valuesCache.ValuesWithIndex[valuesCache.Data[valuesCache.IndexBasedKeys[i], mlfb]])
                                                  .Select(UIntToString64);
            mlfbValues.Add(new(mlfb, inUint, string.Join(",", techBits)));
        }

        return mlfbValues;
    }

    /// <summary>
    /// Writes values ordered by index, so a value's position among the V elements equals the index
    /// stored in mapping rows. GetValueDic depends on this document order.
    /// </summary>
    private void CreateValuesFile(Dictionary<ValueWithUnit, int> valueDic, string targetValuesFile)
    {
        XElement xr = new XElement("R");
        IEnumerable<ValueWithUnit> orderedDic = valueDic.OrderBy(k => k.Value).Select(k => k.Key);
        foreach (ValueWithUnit element in orderedDic)
        {
            xr.Add(new XElement("V", new XAttribute("u", element.Unit.Name),
                                new XAttribute("v", element.ToString())));
        }

        xr.Save(targetValuesFile);
    }

    /// <summary>
    /// Rebuilds a pattern from ')' words. BitArray(int[]) yields 32 bits per word, so the length is
    /// rounded up past the key count, and the extra bits must stay false for GetKeys.
    /// </summary>
    private static BitArray GetBitArray(string value)
    {
        int[] bits = GetIntList(value).ToArray();
        BitArray bitArray = new BitArray(bits);
        return bitArray;
    }

    /// <summary>
    /// Parses comma-separated signed decimal ints, as written by string.Join of the CopyTo words. A
    /// word with bit 31 set is written negative, which is why '-' is handled. An empty string
    /// yields one 0.
    /// </summary>
    private static IEnumerable<int> GetIntList(string list)
    {
        List<int> valueList = new List<int>();
        int currentValue = 0;
        bool negative = false;
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == SEPARATOR)
            {
                valueList.Add(negative ? -currentValue : currentValue);
                currentValue = 0;
                negative = false;
            }
            else if (list[i] == '-')
            {
                negative = true;
            }
            else
            {
                currentValue = 10 * currentValue + (list[i] - '0');
            }
        }

        valueList.Add(negative ? -currentValue : currentValue);

        return valueList;
    }

    /// <summary>
    /// Yields the positions of true entries in order; for example, true,false,true gives 0 and 2.
    /// </summary>
    private IEnumerable<int> GetKeyIndices(IEnumerable<bool> bits)
    {
        int index = 0;
        foreach (bool bit in bits)
        {
            if (bit)
            {
                yield return index;
            }

            index++;
        }
    }

    /// <summary>
    /// Indexed variant, picked for arrays and lists; it gives the same result as the enumerable
    /// overload.
    /// </summary>
    private IEnumerable<int> GetKeyIndices(IReadOnlyList<bool> bits)
    {
        for (int i = 0; i < bits.Count; i++)
        {
            if (bits[i])
            {
                yield return i;
            }
        }
    }

    /// <summary>
    /// Maps set bits to keys by position, giving keys in ascending index order, the same order
    /// CreateNewData used for value indices.
    /// </summary>
    private static IEnumerable<Key> GetKeys(BitArray bitArray, List<Key> keyList)
    {
        int length = bitArray.Count;
        for (int i = 0; i < length; i++)
        {
            if (bitArray[i])
            {
                yield return keyList[i];
            }
        }
    }

    /// <summary>
    /// Decodes one pattern line into its keys according to the prefix. Any other prefix raises
    /// InvalidDataException, and an empty line throws at u[0].
    /// </summary>
    private static List<Key> GetKeys(string u, List<Key> keyList)
    {
        if (u[0] == FILTER)
        {
            return GetKeys(GetBitArray(u.Substring(1)), keyList).ToList();
        }

        if (u[0] == LIST64)
        {
            return GetUInt64List(u.Substring(1)).Select(i => keyList[i]).ToList();
        }

        throw new InvalidDataException();
    }

    /// <summary>
    /// Yields lines lazily as ReadInternal advances its enumerator.
    /// </summary>
    private static IEnumerable<string> GetLines(Stream stream)
    {
        StreamReader sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
            yield return sr.ReadLine()!;
        }
    }

    /// <summary>
    /// Reads a required attribute and throws InvalidDataException if it is absent. The text is
    /// interned so that repeated values and unit names share one string instance.
    /// </summary>
    private static string GetString(XElement element, string attribute)
    {
        XAttribute? xAttribute = element.Attribute(attribute);
        if (xAttribute == null)
        {
            throw new InvalidDataException();
        }

        return string.Intern(xAttribute.Value);
    }

    /// <summary>
    /// Parses a comma-separated base-64 list; for example, "1,16" gives 1 and 70. An empty string
    /// yields a single 0, because UIntToString64 writes 0 as empty text. A row without values
    /// therefore gives [0], which is unused because its key list is empty.
    /// </summary>
    private static IReadOnlyList<int> GetUInt64List(string list)
    {
        List<int> valueList = new List<int>();
        int currentValue = 0;
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == SEPARATOR)
            {
                valueList.Add(currentValue);
                currentValue = 0;
            }
            else
            {
                currentValue = 64 * currentValue + (list[i] - '0');
            }
        }

        valueList.Add(currentValue);
        return valueList;
    }

    /// <summary>
    /// Returns values in document order, so list index i is the value written with index i.
    /// </summary>
    private static List<ValueWithUnit> GetValueDic(Stream valuesStream)
    {
        XElement xValues = XElement.Load(valuesStream);
        IEnumerable<XElement> valueElements = xValues.Descendants();
        return valueElements.Select(ParseValue).ToList();
    }

    /// <summary>
    /// The cache is refreshed before the values file and CreateNewData use its index maps. The
    /// pattern ids that CreateNewData produces then drive CreateMappingContent.
    /// </summary>
    private async Task MinifyTechnicalValues(IEnumerable<ITechnicalValueWithUnit> technicalValues, string targetMappingFile, string targetValuesFile)
    {
        _messageCallback.Invoke("      - reading existing TechnicalValues.xml");
        TechnicalValuesCache valuesCache = CreateCacheFromReader(technicalValues);
        _messageCallback.Invoke("      - pre-calculating based on existing data");
        valuesCache.Refresh();
        _messageCallback.Invoke("      - writing values file");
        this.CreateValuesFile(valuesCache.ValuesWithIndex, targetValuesFile);
        _messageCallback.Invoke("      - calculating new data");
        List<MlfbTechValue> mlfbElements = this.CreateNewData(valuesCache, out Dictionary<BitArray, int> uniqueBitArrays);
        _messageCallback.Invoke("      - create mappings file content");
        StringBuilder content = CreateMappingContent(valuesCache, mlfbElements, uniqueBitArrays);
        _messageCallback.Invoke("      - writing mappings file");
        await File.WriteAllTextAsync(targetMappingFile, content.ToString());
    }

    private static ValueWithUnit ParseValue(XElement element)
    {
        string value = GetString(element, VALUE);
        string unit = GetString(element, UNIT);
        return ValueWithUnitExtensions.As(value, Unit.ParseName(unit));
    }

    /// <summary>
    /// Parses the mappings file in the layout that CreateMappingContent writes. The values file is
    /// loaded first because every row callback indexes into it. factoryMethod receives the first
    /// header count before any row, so the callbacks have their target ready.
    /// </summary>
    private void ReadInternal(Action<int> factoryMethod, Action<string, List<Key>, IReadOnlyList<int>, List<ValueWithUnit>> dataAction, Stream mappingsStream, Stream valuesStream)
    {
        List<ValueWithUnit> valueList = GetValueDic(valuesStream);
        IEnumerable<string> lines = GetLines(mappingsStream);
        using IEnumerator<string> enumerator = lines.GetEnumerator();

        enumerator.MoveNext();
        int expectedCount = ToUInt64(enumerator.Current);
        factoryMethod(expectedCount);
        enumerator.MoveNext();
        int keyCount = ToUInt64(enumerator.Current);
        enumerator.MoveNext();
        int unduplicatedValuesCount = ToUInt64(enumerator.Current);
        enumerator.MoveNext();
        int valueCount = ToUInt64(enumerator.Current);

        List<Key> keyList = new List<Key>(keyCount);
        for (int i = 0; i < keyCount; i++)
        {
            enumerator.MoveNext();
            string? name = enumerator.Current;
            if (name == null)
            {
                throw new InvalidDataException();
            }

            Key key = new Key(i, name);
            keyList.Add(key);
        }

        // Pattern lines are kept by position, so the list index equals the pattern id that rows
        // refer to.
        List<List<Key>> keys = new List<List<Key>>(unduplicatedValuesCount);
        for (int i = 0; i < unduplicatedValuesCount; i++)
        {
            enumerator.MoveNext();
            keys.Add(GetKeys(enumerator.Current, keyList));
        }

        for (int i = 0; i < valueCount; i++)
        {
            enumerator.MoveNext();
            // Row layout is mlfb+patternId+valueIndices; the i-th value index belongs to the i-th
            // key of the pattern.
            string[] values = enumerator.Current.Split('+');
            string mlfb = values[0];
            int index = ToUInt64(values[1]);
            IReadOnlyList<int> valueIndices = GetUInt64List(values[2]);
            List<Key> key = keys[index];

            dataAction(mlfb, key, valueIndices, valueList);
        }
    }

    /// <summary>
    /// Decodes one base-64 number, most significant digit first; for example, "16" = 1*64 + 6 = 70.
    /// Empty text gives 0.
    /// </summary>
    private static int ToUInt64(string value)
    {
        int index = 0;
        for (int i = 0; i < value.Length; i++)
        {
            index = 64 * index + (value[i] - '0');
        }

        return index;
    }

    /// <summary>
    /// Encodes a non-negative int as six-bit digits offset from '0'. Digits come out least
    /// significant first and the stack reverses them, so 70 pushes '6' then '1' and becomes "16".
    /// Zero gives an empty string.
    /// </summary>
    private string UIntToString64(int value)
    {
        int workingCount = value;
        Stack<char> characters = new Stack<char>();

        while (workingCount > 0)
        {
            int part = workingCount & 0b111111;
            workingCount >>= 6;
            characters.Push((char)(48 + part));
        }

        return new string(characters.ToArray());
    }

    /// <summary>
    /// Reads the source through the handler from TechnicalDataFactory and throws if either the
    /// handler state or the read status is not Success.
    /// </summary>
    public async Task MinifyTechnicalValues(string sourceTechnicalValuesFile, string targetMappingFile, string targetValuesFile)
    {
        _messageCallback.Invoke("      create new values:");

        TechnicalDataFactory dataFactory = new TechnicalDataFactory();
        ITechnicalDataHandler<ITechnicalValueWithUnit> valuesHandler = dataFactory.GetValuesHandler();
        if (valuesHandler.ErrorState != Result.Success)
        {
            string message = $"Reader for '{sourceTechnicalValuesFile}' could not be loaded.{Environment.NewLine}reader-state: {valuesHandler.ErrorState}";
            throw new Exception(message);
        }

        IReadResult<ITechnicalValueWithUnit> readResult = await valuesHandler.ReadDataAsync(sourceTechnicalValuesFile);
        if (readResult.Status != Result.Success)
        {
            string message = $"The data from the file '{sourceTechnicalValuesFile}' could not be loaded.{Environment.NewLine}reader-state: {readResult.Status}" +
                             $"details:{Environment.NewLine}{readResult.Error}";
            throw new Exception(message);
        }

        await this.MinifyTechnicalValues(readResult.Data, targetMappingFile, targetValuesFile);
    }

    /// <summary>
    /// Returns mlfb → key id → technical value. The local functions capture data, which
    /// FactoryMethod creates, sized by the first header count, before any DataAction call.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>> Read(Stream mappingsStream, Stream valuesStream)
    {
        Dictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>>? data = null;

        void FactoryMethod(int count)
        {
            data = new Dictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>>(count);
        }

        void DataAction(string mlfb, List<Key> keys, IReadOnlyList<int> values, List<ValueWithUnit> valueList)
        {
            Dictionary<string, ITechnicalValueWithUnit> dict = new Dictionary<string, ITechnicalValueWithUnit>(keys.Count);
            int valuesIndex = 0;
            // Walks keys and value indices in step; each row has one value index per key of its
            // pattern.
            foreach (Key key in keys)
            {
                int i = values[valuesIndex];
                ValueWithUnit dataValue = valueList[i];
                valuesIndex++;
                dict.Add(key.Id, new TechnicalValue(mlfb, key.Id, dataValue));
            }

            dict.TrimExcess();
            data!.Add(mlfb, dict);
        }

        this.ReadInternal(FactoryMethod, DataAction, mappingsStream, valuesStream);

        data!.TrimExcess();

        return data;
    }

    /// <summary>
    /// Decodes the same files into a CompoundDictionary keyed by mlfb and key id, and also collects
    /// a unit per key id.
    /// </summary>
    public CompoundDictionary<string, string, ValueWithUnit> ReadCompound(Stream mappingsStream, Stream valuesStream, out Dictionary<string, Unit> pmdKeyUnits)
    {
        CompoundDictionary<string, string, ValueWithUnit>? data = null;
        Dictionary<string, Unit>? pmdUnits = null;

        void FactoryMethod(int count)
        {
            data = new CompoundDictionary<string, string, ValueWithUnit>(count);
            pmdUnits = new Dictionary<string, Unit>(count);
        }

        void DataAction(string mlfb, List<Key> keys, IReadOnlyList<int> values, List<ValueWithUnit> valueList)
        {
            int valuesIndex = 0;
            foreach (Key key in keys)
            {
                int i = values[valuesIndex];
                ValueWithUnit dataValue = valueList[i];
                valuesIndex++;
                data!.Add(mlfb, key.Id, dataValue);
                // Overwrites on repeated keys, so the unit from the last row containing the key is
                // kept.
                pmdUnits![key.Id] = dataValue.Unit;
            }
        }

        this.ReadInternal(FactoryMethod, DataAction, mappingsStream, valuesStream);

        pmdKeyUnits = pmdUnits!;
        pmdUnits!.TrimExcess();

        return data!;
    }
}
