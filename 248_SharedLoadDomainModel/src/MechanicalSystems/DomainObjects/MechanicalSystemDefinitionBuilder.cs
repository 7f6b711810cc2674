/*
 * Collects the values of a mechanical system definition through chained With calls and hands them
 * all to the definition's constructor in Build. Nothing is checked along the way: a setter called
 * twice keeps its last value, and null is stored as given. Build may be called any number of
 * times, and each call creates a new definition from the current field values.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    /// <summary>
    /// Fluent builder for MechanicalSystemDefinition, like ParameterDefinitionBuilder. Every setter
    /// returns the same instance; fields never set reach the definition as their defaults, the two
    /// lists as empty lists.
    /// </summary>
    public class MechanicalSystemDefinitionBuilder
    {
        private string _name;
        private ModelType _modelType;
        private Guid _deviceTypeId;
        private string _objectsEditorGroupName;
        private string _systemNameId;
        private string _mechanicalSystemNameId;
        private string _motionProfileNameId;
        private string _headerTextId;
        private string _iconId;
        private string _driveOverviewIconId;
        private string _imageId;
        /// <summary>
        /// Once WithParameters is called, this field holds the caller's own list, so later changes
        /// the caller makes to it are seen by the next Build. Passing null replaces the default
        /// empty list with null.
        /// </summary>
        private IList<ParameterDefinition> _parameters = new List<ParameterDefinition>();
        private IList<GearDefinition> _gears = new List<GearDefinition>();

        public MechanicalSystemDefinitionBuilder WithName(string name) { _name = name; return this; }

        public MechanicalSystemDefinitionBuilder WithModelType(ModelType modelType) { _modelType = modelType; return this; }

        public MechanicalSystemDefinitionBuilder WithDeviceTypeId(Guid deviceTypeId) { _deviceTypeId = deviceTypeId; return this; }

        public MechanicalSystemDefinitionBuilder WithObjectsEditorGroupName(string objectsEditorGroupName) { _objectsEditorGroupName = objectsEditorGroupName; return this; }

        public MechanicalSystemDefinitionBuilder WithSystemNameId(string systemNameId) { _systemNameId = systemNameId; return this; }

        public MechanicalSystemDefinitionBuilder WithMechanicalSystemNameId(string mechanicalSystemNameId) { _mechanicalSystemNameId = mechanicalSystemNameId; return this; }

        public MechanicalSystemDefinitionBuilder WithMotionProfileNameId(string motionProfileNameId) { _motionProfileNameId = motionProfileNameId; return this; }

        public MechanicalSystemDefinitionBuilder WithHeaderTextId(string headerTextId) { _headerTextId = headerTextId; return this; }

        public MechanicalSystemDefinitionBuilder WithIconId(string iconId) { _iconId = iconId; return this; }

        public MechanicalSystemDefinitionBuilder WithDriveOverviewIconId(string driveOverviewIconId) { _driveOverviewIconId = driveOverviewIconId; return this; }

        public MechanicalSystemDefinitionBuilder WithImageId(string imageId) { _imageId = imageId; return this; }

        public MechanicalSystemDefinitionBuilder WithParameters(IList<ParameterDefinition> parameters) { _parameters = parameters; return this; }

        /// <summary>
        /// Like WithParameters, this stores the given reference, so definitions built one after
        /// another without a new call receive the same gear list instance.
        /// </summary>
        public MechanicalSystemDefinitionBuilder WithGears(IList<GearDefinition> gears) { _gears = gears; return this; }

        public MechanicalSystemDefinition Build()
        {
            // The arguments follow the constructor's positional order. Most of them are strings,
            // so two swapped ids would still compile; any change here must follow the
            // constructor's parameter list.
            return new MechanicalSystemDefinition(_name, _modelType, _deviceTypeId, _objectsEditorGroupName, _systemNameId,
                _mechanicalSystemNameId, _motionProfileNameId, _headerTextId, _iconId, _driveOverviewIconId, _imageId,
                _parameters, _gears);
        }
    }
}
