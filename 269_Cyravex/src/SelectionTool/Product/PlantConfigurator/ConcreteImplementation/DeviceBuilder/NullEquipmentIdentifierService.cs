/*
 * Wraps another equipment identifier service and passes through only its shared tag-list
 * operations and GetCompleteTag, while every other per-object tag, label, location and unit lookup
 * answers null. Sanitize hands its input back untouched. The result is a service whose tag-list
 * editing and validation behave like the wrapped one, but which produces no individual equipment
 * identifiers.
 */
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{

    internal class NullEquipmentIdentifierService : IEquipmentIdentifierService
    {
        /// <summary>
        /// Receives every tag-list query and edit, plus GetCompleteTag. The null-returning lookups
        /// never consult it.
        /// </summary>
        private readonly IEquipmentIdentifierService _globalService;

        public NullEquipmentIdentifierService(IEquipmentIdentifierService globalService) 
        {
            _globalService = globalService;
        }

        public IEnumerable<EquipmentTag> LocationTags()
        {
            return _globalService.LocationTags();
        }

        public bool ReplaceList(IEnumerable<EquipmentTag> list, EquipmentTypeEnum type)
        {
            return _globalService.ReplaceList(list, type);
        }

        /// <summary>
        /// The input comes back as given, so null stays null and an empty string stays empty.
        /// </summary>
        public string Sanitize(string tag)
        {
            return tag;
        }

        public IEnumerable<EquipmentTag> UnitTags()
        {
            return _globalService.UnitTags();
        }

        /// <summary>
        /// The device argument is ignored, so every device gets a null location. The unit, label,
        /// tag and sublabel lookups below follow the same pattern.
        /// </summary>
        public string GetEquipmentLocation(Device device)
        {
            return null;
        }

        public string GetEquipmentUnit(Device device)
        {
            return null;
        }

        public string GetEquipmentLabel(IBusinessObject device)
        {
            return null;
        }

        public string GetTagFor(Device device)
        {
            return null;
        }

        public string GetTagFor(Article article)
        {
            return null;
        }

        public string GetTagForRack(Rack rack)
        {
            return null;
        }

        public string GetSubLabelTagFor(Module module)
        {
            return null;
        }

        public bool IsListValid(IEnumerable<EquipmentTag> tags)
        {
            return _globalService.IsListValid(tags);
        }

        public void AddTag(EquipmentTag tag, int position, EquipmentTypeEnum type)
        {
            _globalService.AddTag(tag, position, type);
        }

        public bool ChangeTag(EquipmentTag oldTag, EquipmentTag newTag, EquipmentTypeEnum type)
        {
            return _globalService.ChangeTag(oldTag, newTag, type);
        }

        /// <summary>
        /// This is the only lookup for a single object that is forwarded rather than answered with
        /// null.
        /// </summary>
        public string GetCompleteTag(Identifiable identifiable)
        {
            return _globalService.GetCompleteTag(identifiable);
        }
    }

}
