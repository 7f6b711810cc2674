using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport
{
    /// <summary>
    /// Mass moment of inertia (kgm²) of the motor for M4 calculation
    /// </summary>
    [Serializable]
    public class AdditionalInertiaMotorSide
    {
        [XmlAttribute("Value")]
        public double Value { get; set; }
    }
}
