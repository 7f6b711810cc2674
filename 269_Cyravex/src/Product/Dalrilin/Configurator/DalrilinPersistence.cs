// Stores the Dalrilin configurator's selection as the articles of the target device (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Each selected article is one article of the device (added through <see cref="IDevicePersistence"/>); its
    /// properties hold its slot ("Main" for the main module, none for an accessory beside the slots), its accessory
    /// group and the filter values that led to it (through <see cref="IFilterValueSerializer"/>). An accessory
    /// without stored filter values was added from outside the configurator. A device of its own carries no filter
    /// limits: those come with the persistence of a configurator that embeds this one.
    /// </summary>
    public class DalrilinPersistence : IPersistence
    {
        public const string MainModuleSlot = "Main";
        private const string AccessoryGroupKey = "Dalrilin.AccessoryGroup";
        private const string FilterValuesKey = "Dalrilin.FilterValues";
        private const string SlotKey = "Dalrilin.Slot";

        private readonly IDevicePersistence _devicePersistence;
        private readonly IFilterValueSerializer _serializer;
        private bool _isWriting;

        public DalrilinPersistence(IDevicePersistence devicePersistence, IFilterValueSerializer serializer, Device device)
        {
            _devicePersistence = devicePersistence;
            _serializer = serializer;
            InitTargetDevice(device);
        }

        public Device Device { get; private set; }

        public void AddAccessory(string mlfb, Dictionary<string, string> filterValues, string slotName, string accessoryGroup)
        {
            Write(() => _devicePersistence.Add(Device, mlfb, CreateProperties(slotName, filterValues, accessoryGroup)));
        }

        public void AddAccessoryToArbitrarySlot(string mlfb, int count)
        {
            Write(() =>
            {
                for (var i = 0; i < count; i++)
                {
                    _devicePersistence.Add(Device, mlfb, CreateProperties(null, new Dictionary<string, string>(), null));
                }
            });
        }

        public IEnumerable<AccessorySelection> GetAccessories()
        {
            return GetArticles().Where(a => GetSlot(a) != MainModuleSlot)
                                .Select(a => new AccessorySelection(a.Mlfb, GetSlot(a), GetFilterValues(a) ?? new Dictionary<string, string>(),
                                                                    a.GetProperty(AccessoryGroupKey) as string, GetFilterValues(a) == null))
                                .ToList();
        }

        /// <summary>
        /// An empty list: a device of its own offers every value.
        /// </summary>
        public IEnumerable<ValueWithUnit> GetAvailableValues(string id) => Enumerable.Empty<ValueWithUnit>();

        public MainModuleSelection GetMainModule()
        {
            var article = GetMainModuleArticles().FirstOrDefault();
            return article == null ? null : new MainModuleSelection(article.Mlfb, GetFilterValues(article) ?? new Dictionary<string, string>());
        }

        /// <summary>
        /// Null: no stored limit, the range comes from the articles.
        /// </summary>
        public ValueWithUnit GetMaxValue(string id) => null;

        /// <summary>
        /// Null: no stored limit, the range comes from the articles.
        /// </summary>
        public ValueWithUnit GetMinValue(string id) => null;

        public void InitTargetDevice(Device device)
        {
            Device = device;
        }

        /// <summary>
        /// A device of its own locks no filter.
        /// </summary>
        public bool IsLocked(string id) => false;

        public bool IsWriting() => _isWriting;

        public void RemoveAccessories(IReadOnlyCollection<string> slotsToClear)
        {
            var toRemove = GetArticles().Where(a => GetSlot(a) != null && slotsToClear.Contains(GetSlot(a))).ToList();
            if (toRemove.Count > 0)
            {
                Write(() => _devicePersistence.Remove(Device, toRemove));
            }
        }

        public void RemoveAccessoryFromArbitrarySlot(string mlfb, int count)
        {
            var toRemove = GetArticles().Where(a => a.Mlfb == mlfb && GetSlot(a) == null).Take(count).ToList();
            if (toRemove.Count > 0)
            {
                Write(() => _devicePersistence.Remove(Device, toRemove));
            }
        }

        public void RemoveMainModule()
        {
            var toRemove = GetMainModuleArticles().ToList();
            if (toRemove.Count > 0)
            {
                Write(() => _devicePersistence.Remove(Device, toRemove));
            }
        }

        public void ReplaceAccessory(string slotName, string mlfb, int count, Dictionary<string, string> filterValues,
                                     string accessoryGroup, IEnumerable<string> slotsToClear)
        {
            var slots = new HashSet<string>(slotsToClear ?? Enumerable.Empty<string>());
            if (slotName != null)
            {
                slots.Add(slotName);
            }

            var toRemove = GetArticles().Where(a => GetSlot(a) != null && slots.Contains(GetSlot(a))).ToList();
            Write(() => _devicePersistence.Replace(Device, toRemove, mlfb, count, CreateProperties(slotName, filterValues, accessoryGroup)));
        }

        public void ReplaceMainModule(string mlfb, Dictionary<string, string> filterValues)
        {
            var toRemove = GetMainModuleArticles().ToList();
            Write(() => _devicePersistence.Replace(Device, toRemove, mlfb, 1, CreateProperties(MainModuleSlot, filterValues, null)));
        }

        private IReadOnlyDictionary<string, string> CreateProperties(string slotName, Dictionary<string, string> filterValues,
                                                                     string accessoryGroup)
        {
            var properties = new Dictionary<string, string>
            {
                [FilterValuesKey] = _serializer.Serialize(filterValues ?? new Dictionary<string, string>())
            };
            if (slotName != null)
            {
                properties[SlotKey] = slotName;
            }

            if (accessoryGroup != null)
            {
                properties[AccessoryGroupKey] = accessoryGroup;
            }

            return properties;
        }

        private IEnumerable<Article> GetArticles() => Device == null ? Enumerable.Empty<Article>() : _devicePersistence.GetAllArticles(Device);

        private Dictionary<string, string> GetFilterValues(Article article) =>
            article.GetProperty(FilterValuesKey) is string serialized ? _serializer.Deserialize(serialized) : null;

        private IEnumerable<Article> GetMainModuleArticles() => GetArticles().Where(a => GetSlot(a) == MainModuleSlot);

        private static string GetSlot(Article article) => article.GetProperty(SlotKey) as string;

        /// <summary>
        /// While the device is written the configurator ignores the change notifications it causes.
        /// </summary>
        private void Write(Action write)
        {
            _isWriting = true;
            try
            {
                write();
            }
            finally
            {
                _isWriting = false;
            }
        }
    }
}
