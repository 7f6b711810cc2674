/*
 * Defines a SIDOOR view of a configuration with three slots (controller, motor, power supply) and
 * maps it onto the shared solution graph. SidoorModel is the entry point: its slot properties and
 * edits go through ISidoorPersistence. SolutionGraphPersistence implements that by reading the
 * device's first rack and running create or remove commands. Each read builds new Slot, Article
 * and Accessory objects from the graph, so they are snapshots rather than live views.
 * AccessoryHelper stores an article's accessory selection as a serialized graph path in a property
 * keyed by the article's first accessory type id, and reads it back the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Models
{
    class Accessory
    {
        public string Id { get; set; }
        public string Mlfb { get; set; }
    }

    /// <summary>
    /// Reading and writing both key the property by the first accessory type id of the Mlfb, so a
    /// selection written through GetSelectionProperties is found again by
    /// GetAccessoriesSelectionGraphPathValues.
    /// </summary>
    class AccessoryHelper : IAccessoryHelper
    {
        private readonly IAccessoryTypeService _accessoryTypeService;

        public AccessoryHelper(IAccessoryTypeService accessoryTypeService)
        {
            _accessoryTypeService = accessoryTypeService;
        }

        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetAccessoriesSelectionGraphPathValues(Cyravex.Business.SelectionTool.Model.Article article)
        {
            var accessoryTypeId = _accessoryTypeService.GetAccessoriesTypes(article.Mlfb).FirstOrDefault();
            // Without an accessory type there is no key to look up. A property that is missing or
            // is not a string also yields null, and so an empty result.
            var serializedGraphPath = string.IsNullOrEmpty(accessoryTypeId) ? null : article.GetProperty(accessoryTypeId) as string;
            if (!string.IsNullOrEmpty(serializedGraphPath))
            {
                return new GraphPathSerializer().Deserialize(serializedGraphPath);
            }

            return Enumerable.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
        }

        public Dictionary<string, object> GetSelectionProperties(string mlfb, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> values)
        {
            // An Mlfb without an accessory type gets an empty dictionary rather than null, so
            // callers can merge the result without a null check.
            var accessoryTypeProperties = new Dictionary<string, object>();
            var accessoriesTypeId = _accessoryTypeService.GetAccessoriesTypes(mlfb).FirstOrDefault();
            if (string.IsNullOrEmpty(accessoriesTypeId))
            {
                return accessoryTypeProperties;
            }

            // The whole selection is stored as one serialized string under the accessory type id.
            var accessorySelection = new GraphPathSerializer().Serialize(values);
            accessoryTypeProperties.Add(accessoriesTypeId, accessorySelection);
            return accessoryTypeProperties;
        }

        public bool HasAccessoriesChoice(string mlfb)
        {
            // A null or empty Mlfb short-circuits to false without asking the service.
            return !string.IsNullOrEmpty(mlfb) && _accessoryTypeService.GetAccessoriesTypes(mlfb).Any();
        }
    }

    class Article
    {
        public string Id { get; set; }
        public string Mlfb { get; set; }
        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> AccessoriesSelectionGraphPathValues { get; set; }
        public IEnumerable<Accessory> Accessories { get; set; }
    }

    /// <summary>
    /// Facade over the persistence layer for the three fixed slots; apart from its collaborators it
    /// holds no state.
    /// </summary>
    class SidoorModel
    {
        private readonly ISidoorPersistence _persistence;
        private readonly Catalog.ICatalogProvider _catalogProvider;

        public SidoorModel(ISidoorPersistence persistence, Catalog.ICatalogProvider catalogProvider)
        {
            _persistence = persistence;
            _catalogProvider = catalogProvider;
        }

        /// <summary>
        /// Each access asks the persistence again, so two reads return distinct Slot instances
        /// built from the current graph.
        /// </summary>
        public Slot Controller => _persistence.GetController();
        public Slot Motor => _persistence.GetMotor();
        public Slot PowerSupply => _persistence.GetPowerSupply();

        public void RemoveArticle(Slot slot)
        {
            // Removing from an empty slot does nothing and never reaches the persistence.
            if (slot.IsEmpty())
            {
                return;
            }

            _persistence.RemoveArticle(slot.Id);
        }
        
        public void RemoveArticle(string slotId)
        {
            // Unknown slot ids are ignored. The lookup rebuilds each slot from the graph until it
            // finds a match.
            var slot = GetAllSlots().FirstOrDefault(x => x.Id == slotId);
            if (slot != null)
            {
                RemoveArticle(slot);
            }
        }

        public void AddOrUpdateArticle(string slotId, string mlfb, IEnumerable<string> accessories, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> accessorySelection = null)
        {
            // The persistence never receives null for the selection, because an omitted selection
            // becomes an empty sequence.
            if (accessorySelection == null)
            {
                accessorySelection = Enumerable.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
            }

            _persistence.AddOrUpdateArticle(slotId, mlfb, accessories, accessorySelection);
        }

        /// <summary>
        /// Lazy and in a fixed order: controller, motor, power supply. Each slot is fetched only
        /// when enumeration reaches it.
        /// </summary>
        public IEnumerable<Slot> GetAllSlots()
        {
            yield return Controller;
            yield return Motor;
            yield return PowerSupply;
        }

        public Slot GetSlot(string slotId)
        {
            // Unlike RemoveArticle(string), an unknown id throws InvalidOperationException from
            // First.
            return GetAllSlots().First(slot => slot.Id.Equals(slotId, StringComparison.InvariantCulture));
        }

        public Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects.CatalogMetaInfos
            GetCatalog(Slot slot, bool useAccessorySelection = false)
        {
            // The catalog receives the whole current configuration, not just the slot being
            // filled, together with that slot's type and selected article.
            var configuration = GetAllSlots();
            return _catalogProvider.CreateCatalogMetaInfos(slot.Type, configuration, slot.SelectedArticle, useAccessorySelection);
        }

        public IEnumerable<Accessory> GetAccessories(string slotId)
        {
            return _persistence.GetAccessories(slotId);
        }
    }

    /// <summary>
    /// Detached snapshot of one rack slot; for example, Name "Motors" gives Component
    /// "Sidoor.Component.Motors".
    /// </summary>
    class Slot
    {
        public string AccessoryCountText { get; set; }

        public string Id { get; set; }

        public Article SelectedArticle { get; set; }

        public string Component => $"Sidoor.Component.{Name}";

        public string Type { get; set; }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsEmpty()
        {
            return SelectedArticle == null;
        }
    }

    /// <summary>
    /// Reads and writes the SIDOOR configuration in the solution graph. Every lookup goes through
    /// the device's first rack and matches slots either by the constant names below or by id.
    /// </summary>
    class SolutionGraphPersistence : ISidoorPersistence
    {
        private const string PowerSuppliesSlotName = "PowerSupplies";
        private const string MotorsSlotName = "Motors";
        private const string ControllersSlotName = "Controllers";

        private Article ConvertToArticle(Cyravex.Business.SelectionTool.Model.Slot slot)
        {
            // A slot with nothing plugged maps to null, which Slot.IsEmpty then reports as empty.
            var article = slot.PluggedArticle(_graph);
            if (article != null)
            {
                // Accessories stays null when the graph returns none; otherwise it is a lazy
                // Select projection that runs again on each enumeration.
                var accessories = article.GetAccessories(_graph);
                return new Article
                {
                    Id = article.Id,
                    Mlfb = article.Mlfb,
                    AccessoriesSelectionGraphPathValues = _accessoryHelper.GetAccessoriesSelectionGraphPathValues(article),
                    Accessories = accessories?.Select(accessory => new Accessory { Id = accessory.Id, Mlfb = accessory.Mlfb })
                };
            }

            return null;
        }

        private ArticleMetaInfo CreateMetaInfos(string articleMlfb, IEnumerable<string> accessoryMlfbs,
            IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> values)
        {
            // Multiplier is fixed at 1, and Properties carries the serialized accessory selection
            // produced by AccessoryHelper.
            var metaInfos = new ArticleMetaInfo
            {
                Mlfb = articleMlfb,
                Multiplier = 1,
                Properties = _accessoryHelper.GetSelectionProperties(articleMlfb, values),
                Accessories = accessoryMlfbs
            };
            return metaInfos;
        }

        private Rack GetRack()
        {
            // Throws InvalidOperationException if the device has no rack.
            return _device.GetArticlesAll<Rack>(_graph).First();
        }

        public void AddOrUpdateArticle(string slotId, string mlfb, IEnumerable<string> accessoryMlfbs, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> accessorySelection)
        {
            // Throws if no slot has this id. This search uses GetSlots, while RemoveArticle and
            // GetAccessories search GetAllSlots.
            var slot = GetRack().GetSlots(_graph).First(s => s.Id.Equals(slotId, StringComparison.InvariantCulture));

            var command = new Cyravex.Base.Prism.SelectionTool.Commands.Business.CreateModuleCommand
            {
                ArticleMetaInfos =
                {
                    CreateMetaInfos(mlfb, accessoryMlfbs, accessorySelection)
                },
                Slot = slot
            };

            // The target slot travels on the command itself, so Execute gets no parameter.
            command.Execute(null);
        }

        public Slot GetController()
        {
            return GetSlot(ControllersSlotName, "Sidoor.Type.Controllers");
        }

        public Slot GetMotor()
        {
            return GetSlot(MotorsSlotName, "Sidoor.Type.Motors");
        }

        public Slot GetPowerSupply()
        {
            return GetSlot(PowerSuppliesSlotName, "Sidoor.Type.PowerSupplies");
        }

        private Slot GetSlot(string name, string type)
        {
            // Matched by exact name; a rack without a slot of this name throws.
            var slot = GetRack().GetSlots(_graph).First(s => s.Name == name);

            return new Slot
            {
                Id = slot.Id,
                SelectedArticle = ConvertToArticle(slot),
                Type = type,
                Name = slot.Name,
                IsEnabled = slot.IsEnabled
            };
        }

        public void RemoveArticle(string slotId)
        {
            var slot = GetRack().GetAllSlots(_graph).First(s => s.Id.Equals(slotId, StringComparison.InvariantCulture));
            var removeCommand = new Cyravex.Base.Prism.SelectionTool.Commands.Business.RemoveCommand();
            // Unlike CreateModuleCommand, RemoveCommand receives the slot as its Execute
            // parameter.
            removeCommand.Execute(slot);
        }

        public IEnumerable<Accessory> GetAccessories(string slotId)
        {
            var slot = GetRack().GetAllSlots(_graph).First(s => s.Id.Equals(slotId, StringComparison.InvariantCulture));
            // Null when the slot is empty or when the plugged article reports no accessories.
            return ConvertToArticle(slot)?.Accessories;
        }

        private readonly IAccessoryHelper _accessoryHelper;
        private readonly Device _device;
        private readonly ISolutionGraph _graph;

        public SolutionGraphPersistence(ISolutionGraph graph, IAccessoryHelper accessoryHelper, Device device)
        {
            _graph = graph;
            _accessoryHelper = accessoryHelper;
            _device = device;
        }

    }
}
