/*
 * Creates Dalrilin devices and turns the generic device-factory calls into selections on a Manager
 * that wraps the product data and persistence. Each identifier is classified as a main module or
 * an accessory against sets taken from IData when the factory is built. That classification
 * decides both which Manager selection is made and which Article type is created. Filter
 * properties are applied through Manager and persisted at once, while lock flags, available values
 * and bounds are written as suffixed device properties.
 */
using System.Text.Json;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.DeviceFactory
{
    /// <summary>
    /// The Dalrilin device factory.
    /// </summary>
    public class DalrilinDeviceFactory : DeviceFactoryBase
    {
        #region Fields

        private readonly ISet<string> _accessoryMlfbs;
        private readonly IData _data;
        private readonly ISet<string> _mainModuleMlfbs;
        private readonly IManager _manager;
        private readonly IPersistence _persistence;

        #endregion

        #region Ctors

        /// <summary>
        /// Creates a new instance of the <see cref="DalrilinDeviceFactory"/>.
        /// </summary>
        /// <param name="solutionGraph">The <see cref="SolutionGraph"/> in which to insert the device.</param>
        /// <param name="persistence">The <see cref="IPersistence"/> to acccess the database.</param>
        /// <param name="data">The <see cref="IData"/> which provides Dalrilin data.</param>
        /// <param name="productData">The injected product data.</param>
        /// <param name="deviceType">The type of the created devices.</param>
        public DalrilinDeviceFactory(ISolutionGraph solutionGraph, IPersistence persistence, IData data, IProductData productData, string deviceType) 
            : base(solutionGraph, false)
        {
            _persistence = persistence;
            _data = data;
            DeviceType = deviceType;

            // Copied into sets once, so classification uses the data as it was at construction.
            _mainModuleMlfbs = new HashSet<string>(_data.GetMainModules());

            _accessoryMlfbs = new HashSet<string>(_data.GetAllAccessories());

            _manager = new Manager(persistence, data, productData);
        }

        #endregion

        protected override string DeviceType { get; }

        #region Base Implementation

        // Just for the sake of completeness
        protected override void AddAccessory(Article parent, string mlfb, string deviceType)
        {
            // Parent and deviceType are ignored. The accessory goes into the first slot IData
            // reports for it, or into a null slot if it lists none.
            if (!IsAccessory(mlfb))
            {
                return;
            }

            var slot = _data.GetAccessorySlots(mlfb).FirstOrDefault();
            _manager.SelectAccessory(mlfb, slot);
        }

        public override Article AddArticle(string mlfb)
        {
            // Returns null rather than throwing when the identifier is neither a main module nor
            // offered through any selectable accessory group.
            if (!CanAddArticle(mlfb))
            {
                return null;
            }

            if (IsMainModule(mlfb))
            {
                _manager.SelectMainModule(mlfb);
            }
            else
            {
                var slot = _data.GetAccessorySlots(mlfb).FirstOrDefault();
                _manager.SelectAccessory(mlfb, slot);
            }

            // The article is looked up through the base class after the selection has been made.
            return GetCreatedArticle(mlfb);
        }
        
        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            // This factory does not support placing an article by rack and slot.
            throw new NotSupportedException();
        }

        public override bool CanAddArticle(string articleMlfb)
        {
            if (IsMainModule(articleMlfb))
            {
                return true;
            }

            if (!IsAccessory(articleMlfb))
            {
                return false;
            }

            // Side effect: each selectable group is selected in turn until one offers the
            // accessory. The last group tried stays selected on the manager.
            foreach (var accessoryGroup in _manager.GetSelectableAccessoryGroups())
            {
                _manager.SelectAccessoryGroup(accessoryGroup);
                if (_manager.GetSelectableAccessories(null).Contains(articleMlfb))
                {
                    return true;
                }
            }

            return false;
        }
        
        protected override Article CreateArticle(string mlfb, string deviceType)
        {
            if (IsMainModule(mlfb))
            {
                return new Module(mlfb);
            }

            // Anything that is not a main module becomes an Accessory, even an unknown identifier.
            return new Accessory(mlfb);
        }

        public override Device CreateDeviceInternal(Project project, string name)
        {
            var device = base.CreateDeviceInternal(project, name);
            // Persistence is pointed at the new device after the base creates it; SetDevice does
            // the same for an existing device.
            _persistence.InitTargetDevice(device);

            return device;
        }
        
        private bool IsAccessory(string mlfb)
        {
            return _accessoryMlfbs.Contains(mlfb);
        }

        private bool IsMainModule(string mlfb)
        {
            return _mainModuleMlfbs.Contains(mlfb);
        }

        public override void LockProperty(string propertyKey, bool locked)
        {
            // Stored under "<key>_locked" with the value "True" or "False".
            SetDeviceProperty(propertyKey + "_locked", locked ? bool.TrueString : bool.FalseString);
        }

        private void Select(FilterDefinition filter, ValueWithUnit valueId)
        {
            // Reset.
            if (valueId == null)
            {
                // A null value clears the filter and persists the cleared state.
                _manager.ResetFilter(filter);
                _manager.PersistFilterValues();
                return;
            }

            FilterValue? value = null;

            // Selection filters match by the value's id string, and slider filters map the value
            // through the filter's range. For other kinds, or when nothing matches, no selection
            // is made and nothing is persisted.
            if (filter.Kind == FilterKind.Selection)
            {
                value = _manager.GetMainModuleFilterValues(filter).FirstOrDefault(
                    v => v.Id == valueId.AsString());
            }
            else if (filter.Kind == FilterKind.Slider)
            {
                value = _manager.GetRange(filter).GetValueForSelection(valueId);
            }

            if (value == null)
            {
                return;
            }

            _manager.SelectFilterValue(value);

            _manager.PersistFilterValues();
        }

        public override void SetDevice(Device device)
        {
            base.SetDevice(device);
            _persistence.InitTargetDevice(device);
        }

        public override void SetProperty(string propertyKey, ValueWithUnit propertyValue)
        {
            // Dalrilin properties are callbacks, so the others does not apply here.
            if (!PropertyInfoIds.Dalrilin.Ids.Contains(propertyKey))
            {
                base.SetProperty(propertyKey, propertyValue);
            }
            else
            {
                // An id from the Dalrilin list that has no matching main-module filter is ignored.
                var filter = _manager.GetMainModuleFilters().FirstOrDefault(f => f.Id == propertyKey);
                if (filter != null)
                {
                    Select(filter, propertyValue);
                }
            }
        }

        public override void SetPropertyAvailableValues(string propertyInfoId, IEnumerable<ValueWithUnit> values)
        {
            if (values == null)
            {
                return;
            }

            // Stored under "<id>_values" as a JSON array of display strings, so two values become
            // a two-element string array. Null entries become empty strings.
            var suffix = "_values";
            var displayValues = values.Select(GetDisplayValue);

            SetDeviceProperty(propertyInfoId + suffix, JsonSerializer.Serialize(displayValues));
        }

        public override void SetPropertyMinMax(string propertyInfoId, ValueWithUnit min, ValueWithUnit max)
        {
            // Each bound is written only when it is given, and the other key keeps its earlier
            // value.
            if (min != null)
            {
                SetDeviceProperty(propertyInfoId + "_min", GetDisplayValue(min));
            }
            if (max != null)
            {
                SetDeviceProperty(propertyInfoId + "_max", GetDisplayValue(max));
            }
        }

        private static string GetDisplayValue(ValueWithUnit value)
        {
            if (value != null)
            {
                return value.AsDisplayValue();
            }

            return string.Empty;
        }

        #endregion

    }
}
