using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    /// <summary>
    /// Fluent builder for GearDefinition, like ParameterDefinitionBuilder. Every setter returns the
    /// same instance; the parameter list starts empty. A gear definition describes one gear stage,
    /// so its transmission type is a simple gear.
    /// </summary>
    public class GearDefinitionBuilder
    {
        private int _index;
        private string _name;
        private List<ParameterDefinition> _parameters = new List<ParameterDefinition>();

        public GearDefinitionBuilder WithIndex(int index) { _index = index; return this; }

        public GearDefinitionBuilder WithName(string name) { _name = name; return this; }

        public GearDefinitionBuilder WithParameters(List<ParameterDefinition> parameters) { _parameters = parameters; return this; }

        public GearDefinition Build() => new GearDefinition(_index, _name, TransmissionTypes.SimpleGear, _parameters);
    }
}
