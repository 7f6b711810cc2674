/*
 * Loads accessory compatibility data from XML once, in the constructor, and then answers read-only
 * queries about main modules, accessories, slots, groups, filter tuples and slot drawing
 * positions. Slots and groups are kept as ordered name lists, and each accessory or module refers
 * to them by bit position in a BitArray, so bit i names the i-th entry. Accessories sit in a list
 * that is reached through a (mlfb, norm) map, so one identifier can appear once per norm. The
 * constructor reads slots, tuples, position groups and groups before accessories and modules,
 * because the latter index into them. After construction no collection is modified.
 */
using System.Collections;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model.Ocs;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;
using List = System.Collections.Generic.List<string>;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    public class AccessoryMatrix : IAccessoryMatrix
    {

        #region Fields

        private const int DefaultArticleCount = 1;

        /// <summary>
        /// An empty pattern matches every input. It is returned for accessories without a parents
        /// attribute and for unknown accessories in GetRequiredParentsRegex.
        /// </summary>
        private static readonly Regex EmptyRegex = new(string.Empty);

        private readonly List<AccessoryInfo> _accessories = new();
        /// <summary>
        /// Maps (mlfb, norm) to an index in _accessories. Tuple compares by value, so a null norm
        /// works as part of a key and one mlfb may appear under several norms.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, int> _accessoryMap = new();
        /// <summary>
        /// Raw filter tuple strings keyed by their numeric name. Each value is expected to hold
        /// three comma-separated integers.
        /// </summary>
        private readonly Dictionary<int, string> _allOcsTuples = new();
        private readonly List<string> _groupList;
        private readonly Dictionary<string, List<OcsPatternTuple>> _moduleOcsTuples = new();
        private readonly Dictionary<string, ModuleInfo> _modules = new();
        /// <summary>
        /// Every distinct norm seen, including null. It is used to probe _accessoryMap for all
        /// variants of one mlfb.
        /// </summary>
        private readonly HashSet<string> _normList = new();
        private readonly Dictionary<string, IList<string>> _slotComposites = new();
        private readonly Dictionary<string, string> _slotDependencies = new();
        private readonly List<string> _slotList = new();
        /// <summary>
        /// One dictionary per positions element, in document order. A module's
        /// SlotPositionsGroupIndex picks one of them, and index 0 serves the main entry.
        /// </summary>
        private readonly List<IDictionary<string, SlotPosition>> _slotPositions = new();

        #endregion

        #region Ctors

        public AccessoryMatrix(XElement xml)
        {
            // Descendants searches the whole tree, so this element need not be the root, and only
            // the first match is used.
            var matrix = xml.Descendants("accessoryMatrix").FirstOrDefault();
            if (matrix == null)
            {
                throw new InvalidDataException("Missing XML-Node: accessoryMatrix");
            }

            _normList.Add((string)null); // Add empty norm for the normless accessories.

            // These four reads must come before the loops below: accessory and module bitmasks
            // index into _slotList and _groupList, and module tuple indices look up _allOcsTuples.
            ReadAllSlots(matrix);
            ReadAllOcsTuples(matrix);
            ReadSlotPositionGroups(matrix);
            _groupList = ReadAccessoryGroups(matrix);

            foreach (var accessoryXml in matrix.Descendants("accessory"))
            {
                // mlfb, slots and groups are required attributes; norm and parents are optional.
                var mlfb = accessoryXml.Attribute("mlfb").Value;
                var norm = accessoryXml.Attribute("norm")?.Value;

                var key = Tuple.Create(mlfb, norm);
                // BitArray(int[]) takes 32 bits per integer, lowest bit first. "5" sets bits 0 and
                // 2, meaning _slotList[0] and _slotList[2], while "0,1" sets bit 32. Each set bit
                // must fall inside the slot list.
                var slots = new BitArray(accessoryXml.Attribute("slots").Value.Split(',').Select(ToIntFast).ToArray());
                var groups = new BitArray(accessoryXml.Attribute("groups").Value.Split(',').Select(ToIntFast)
                    .ToArray());
                var parentsPattern = accessoryXml.Attribute("parents")?.Value;
                var parents = parentsPattern == null ? EmptyRegex : new Regex(parentsPattern);

                var accInfo = new AccessoryInfo(mlfb, norm, groups, slots, parents);

                _accessories.Add(accInfo);
                // Dictionary.Add throws on a repeated (mlfb, norm) pair. The stored value is the
                // position of the entry just appended.
                _accessoryMap.Add(key, _accessories.Count - 1);
                // Adding a norm that is already known, including null, leaves the set unchanged.
                _normList.Add(norm);
            }

            foreach (var moduleXml in matrix.Descendants("module"))
            {
                var mlfb = moduleXml.Attribute("mlfb").Value;
                var cells = new BitArray(moduleXml.Attribute("cells").Value.Split(',').Select(ToIntFast).ToArray());
                var slots = new BitArray(moduleXml.Attribute("slots").Value.Split(',').Select(ToIntFast).ToArray());
                var ocsTuples = moduleXml.Attribute("ocsfiltertuples")?.Value;

                if (!string.IsNullOrEmpty(ocsTuples))
                {
                    // The attribute holds indices into _allOcsTuples. For example, "3,7" takes the
                    // tuples named 3 and 7, and a value "1,2,3" becomes OcsPatternTuple(1, 2, 3).
                    // The query is lazy, so a missing index or a short value throws at the ToList
                    // below.
                    var tupleData = ocsTuples
                        .Split(',')
                        .Select(ToIntFast)
                        .ToList()
                        .Select(index => _allOcsTuples[index])
                        .Select(tuple => tuple.Split(','))
                        .Select(values => new OcsPatternTuple(ToIntFast(values[0]), ToIntFast(values[1]),
                            ToIntFast(values[2])));
                    _moduleOcsTuples.Add(mlfb, tupleData.ToList());
                }

                var slotPositionsElementValue = moduleXml.Attribute("slotPositions")?.Value;
                // A missing or non-numeric attribute falls back to position group 0.
                var slotPositionsXmlIndex = int.TryParse(slotPositionsElementValue, out var v) ? v : 0;
                var modInfo = new ModuleInfo(mlfb, cells, slots, slotPositionsXmlIndex);
                _modules.Add(mlfb, modInfo);
            }

            // Trimming spare capacity holds up because nothing is added after construction.
            Trim();
        }

        private void Trim()
        {
            _accessories.TrimExcess();
            _modules.TrimExcess();
            _accessoryMap.TrimExcess();
            _groupList.TrimExcess();
            _normList.TrimExcess();
            _slotComposites.TrimExcess();
            _slotDependencies.TrimExcess();
            _slotList.TrimExcess();
            _slotPositions.TrimExcess();
            _allOcsTuples.TrimExcess();
            _moduleOcsTuples.TrimExcess();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Comes from the useSelectableSlots attribute of the slots element. bool.Parse needs that
        /// attribute to be present and to read "true" or "false" in any letter case.
        /// </summary>
        public bool UseSelectableSlots { get; private set; }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Yields the mlfb of each accessory whose index bit is set in the module's compatibility
        /// bits. An unknown module throws KeyNotFoundException, and an mlfb stored under several
        /// norms can be yielded more than once.
        /// </summary>
        public IEnumerable<string> GetAccessories(string mainModuleMlfb)
        {
            var module = _modules[mainModuleMlfb];
            for (var i = 0; i < module.CompatibleAccessoryIndices.Count; i++)
            {
                if (module.CompatibleAccessoryIndices[i])
                {
                    yield return _accessories[i].Mlfb;
                }
            }
        }

        public int GetAccessoryCount(string accessoryMlfb, string mainModuleMlfb)
        {
            // For Dalrilin, the max article count is always 1.
            return DefaultArticleCount;
        }

        /// <summary>
        /// Collects the group bits of every compatible accessory into one set.
        /// </summary>
        public IEnumerable<string> GetAccessoryGroups(string mainModule)
        {
            var result = new HashSet<string>();
            var module = _modules[mainModule];

            for (var i = 0; i < module.CompatibleAccessoryIndices.Count; i++)
            {
                if (module.CompatibleAccessoryIndices[i])
                {
                    var acc = _accessories[i];
                    for (var j = 0; j < acc.Groups.Count; j++)
                    {
                        if (acc.Groups[j])
                        {
                            result.Add(_groupList[j]);
                        }
                    }
                }
            }

            // Filtering _groupList instead of returning the set gives each name once, in the order
            // the groups are declared in the XML.
            return _groupList.Where(result.Contains);
        }

        /// <summary>
        /// Probes every known norm for this mlfb and concatenates the slot names of each variant
        /// found. A slot shared by two norm variants is yielded twice, and an unknown mlfb yields
        /// nothing.
        /// </summary>
        public IEnumerable<string> GetAccessorySlots(string mlfb)
        {
            foreach (var norm in _normList)
            {
                var key = Tuple.Create(mlfb, norm);
                if (_accessoryMap.TryGetValue(key, out var index))
                {
                    var accessory = _accessories[index];
                    for (var i = 0; i < accessory.Slots.Count; i++)
                    {
                        if (accessory.Slots[i])
                        {
                            yield return _slotList[i];
                        }
                    }
                }
            }
        }

        public IEnumerable<string> GetAllAccessories()
        {
            // Distinct collapses the per-norm duplicates of one mlfb.
            return _accessories.Select(acc => acc.Mlfb).Distinct();
        }

        /// <summary>
        /// Works in both directions: for a composite parent it returns the parts, otherwise it
        /// returns the parents that list the name. With A composed of A1 and A2, "A" gives A1 and
        /// A2, and "A1" gives A. A plain slot gives an empty sequence.
        /// </summary>
        public IEnumerable<string> GetCompositeSlots(string name)
        {
            _slotComposites.TryGetValue(name, out var composites);

            return composites ?? _slotComposites.Where(sc => sc.Value.Contains(name)).Select(sc => sc.Key);
        }

        /// <summary>
        /// A slot is a composite parent when the data lists the slots it is composed of.
        /// </summary>
        public bool IsCompositeParentSlot(string name) => _slotComposites.ContainsKey(name);

        public string GetDependentSlot(string name)
        {
            // Returns null when the slot has no required attribute.
            _slotDependencies.TryGetValue(name, out var dependency);
            return dependency;
        }

        /// <summary>
        /// Uses the same norm probing as GetAccessorySlots but maps group bits to names, so a group
        /// can repeat across norm variants.
        /// </summary>
        public IEnumerable<string> GetGroups(string accessory)
        {
            foreach (var norm in _normList)
            {
                var key = Tuple.Create(accessory, norm);
                if (_accessoryMap.TryGetValue(key, out var index))
                {
                    var item = _accessories[index];
                    for (var i = 0; i < item.Groups.Count; i++)
                    {
                        if (item.Groups[i])
                        {
                            yield return _groupList[i];
                        }
                    }
                }
            }
        }

        public IEnumerable<string> GetMainModules()
        {
            // Returns the live key collection of the module dictionary.
            return _modules.Keys;
        }

        public IEnumerable<string> GetMainModuleSlots(string mlfb)
        {
            var module = _modules[mlfb];
            for (var i = 0; i < module.Slots.Count; i++)
            {
                if (module.Slots[i])
                {
                    yield return _slotList[i];
                }
            }
        }

        /// <summary>
        /// Concatenates the tuples of the given modules in input order. Modules without tuples add
        /// nothing.
        /// </summary>
        public IEnumerable<OcsPatternTuple> GetOcsTuples(IEnumerable<string> mlfbs)
        {
            foreach (var mlfb in mlfbs)
            {
                if (_moduleOcsTuples.TryGetValue(mlfb, out var tuples))
                {
                    foreach (var tuple in tuples)
                    {
                        yield return tuple;
                    }
                }
            }
        }

        /// <summary>
        /// Only the normless entry is consulted. An accessory stored only under a norm gets
        /// EmptyRegex, which matches any parent.
        /// </summary>
        public Regex GetRequiredParentsRegex(string accessoryMlfb)
        {
            var key = Tuple.Create(accessoryMlfb, (string)null);
            if (!_accessoryMap.TryGetValue(key, out var index))
            {
                return EmptyRegex;
            }

            return _accessories[index].ParentsRegex;
        }

        public SlotPosition GetSlotPosition(string moduleMlfb, string slotName)
        {
            // Group 0 applies to "Main" and to null. First throws if the XML had no positions
            // element.
            var positions = _slotPositions.First();
            if (moduleMlfb != "Main" && moduleMlfb != null)
            {
                // An unknown module throws KeyNotFoundException. The index comes from the module's
                // slotPositions attribute.
                var module = _modules[moduleMlfb];
                positions = _slotPositions[module.SlotPositionsGroupIndex];
            }

            if (!positions.TryGetValue(slotName, out var actualPositions))
            {
                // A slot that is absent from the group gets a default SlotPosition instead of an
                // error.
                return new SlotPosition();
            }

            return actualPositions;
        }

        #endregion

        /// <summary>
        /// List position becomes the group's bit index in each accessory's groups bitmask. Uses the
        /// first groups element found anywhere under the matrix.
        /// </summary>
        private List ReadAccessoryGroups(XElement xml)
        {
            var groups = new List();
            foreach (var groupXml in xml.Descendants("groups").First().Descendants("group"))
            {
                groups.Add(groupXml.Attribute("name").Value);
            }

            return groups;
        }

        /// <summary>
        /// This section is optional, but without it any module that references tuples fails on
        /// lookup.
        /// </summary>
        private void ReadAllOcsTuples(XElement root)
        {
            var tuplesXml = root.Descendants("ocsfiltertuples").FirstOrDefault();
            if (tuplesXml == null)
            {
                return;
            }

            foreach (var tupleXml in tuplesXml.Descendants("tuple"))
            {
                // A repeated numeric name throws from Dictionary.Add.
                _allOcsTuples.Add(int.Parse(tupleXml.Attribute("name").Value), tupleXml.Attribute("value").Value);
            }
        }

        private void ReadAllSlots(XElement xml)
        {
            // First throws if the matrix has no slots element.
            var slotsXml = xml.Descendants("slots").First();
            UseSelectableSlots = bool.Parse(slotsXml.Attribute("useSelectableSlots")?.Value);

            foreach (var slotXml in slotsXml.Descendants("slot"))
            {
                // Dependency and composite data are read for every slot, but only named slots get
                // a position in _slotList. Bit indices therefore count named slots only.
                ReadSlotDependency(slotXml);
                ReadSlotComposites(slotXml);

                var slotName = slotXml.Attribute("name")?.Value;
                if (slotName != null)
                {
                    _slotList.Add(slotName);
                }
            }
        }

        private void ReadSlotComposites(XElement slotElement)
        {
            var name = slotElement.Attribute("name")?.Value;
            var composites = slotElement.Descendants("composites").FirstOrDefault();
            if (composites == null)
            {
                return;
            }

            var list = new List();
            foreach (var compositeXml in composites.Descendants("composite"))
            {
                list.Add(compositeXml.Attribute("name").Value);
            }

            // Composites of a nameless slot are read and then dropped. A repeated parent name
            // throws.
            if (name != null)
            {
                _slotComposites.Add(name, list);
            }
        }

        private void ReadSlotDependency(XElement slotElement)
        {
            var name = slotElement.Attribute("name")?.Value;
            // The required attribute names the slot this one depends on, which GetDependentSlot
            // returns.
            var dependency = slotElement.Attribute("required");
            if (dependency != null && name != null)
            {
                _slotDependencies.Add(name, dependency.Value);
            }
        }

        private void ReadSlotPositionGroups(XElement root)
        {
            // Element looks only at direct children, so slotPositions must be a direct child of
            // the matrix element. Otherwise Descendants is called on null and throws
            // NullReferenceException.
            foreach (var positionsDescendant in root.Element("slotPositions").Descendants("positions"))
            {
                var groupDictionary = new Dictionary<string, SlotPosition>();
                foreach (var slotDescendant in positionsDescendant.Descendants("slot"))
                {
                    var x = slotDescendant.Attribute("x")?.Value;
                    var y = slotDescendant.Attribute("y")?.Value;
                    var width = slotDescendant.Attribute("width")?.Value;
                    var height = slotDescendant.Attribute("height")?.Value;
                    var slotName = slotDescendant.Attribute("name")?.Value;
                    // A slot missing any of these five attributes is skipped.
                    var shouldProcess = x != null && y != null && width != null && height != null &&
                                        slotName != null;
                    if (!shouldProcess)
                    {
                        continue;
                    }

                    var xi = ToIntFast(x);
                    var yi = ToIntFast(y);
                    var widthi = ToIntFast(width);
                    var heighti = ToIntFast(height);
                    var lineGeometry = slotDescendant.Attribute("lineGeometry")?.Value ?? string.Empty;
                    var lineGeometryString = lineGeometry;
                    var slotPosition = new SlotPosition(new System.Drawing.Rectangle(xi, yi, widthi, heighti),
                        lineGeometryString);

                    // The indexer is used instead of Add, so a slot name repeated in one group
                    // keeps its last entry.
                    groupDictionary[slotName] = slotPosition;
                }

                groupDictionary.TrimExcess();

                _slotPositions.Add(groupDictionary);
            }
        }

        /// <summary>
        /// Parses an optional leading minus followed by decimal digits, without validation; an
        /// empty string gives 0. Negative values build downward: "-12" runs 0*10-1 = -1, then
        /// -1*10-2 = -12. Building downward lets int.MinValue parse without overflow.
        /// </summary>
        private static int ToIntFast(string str)
        {
            var result = 0;

            if (str.Length > 0 && str[0] == '-')
            {
                foreach (var ch in str.Skip(1))
                {
                    result = result * 10 - (ch - '0');
                }
            }
            else
            {
                foreach (var ch in str)
                {
                    result = result * 10 + (ch - '0');
                }
            }

            return result;
        }
    }
}
