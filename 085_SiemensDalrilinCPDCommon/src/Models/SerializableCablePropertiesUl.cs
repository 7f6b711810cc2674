/*
 * Does the same flattening for UL cable properties: the constructor copies conductor type, maximum
 * terminal temperature, length and loaded-conductor count from an IUlCableProperties, and
 * UpdateCableProperties or GetAsCablePropertiesModel write them back. NoOfLoadsInDuct maps to
 * NoOfLoadedConductorsInDuct on the UL interface.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class SerializableCablePropertiesUl
    {
        public SerializableCablePropertiesUl(IUlCableProperties cableProperties)
        {
            // With a null source all fields keep their defaults, including a length of 0 metres.
            if (cableProperties is null)
            {
                return;
            }

            ConductorType = cableProperties.ConductorType;
            MaxTerminalTemperature = cableProperties.MaximumTerminalTemperature;
            // Length is stored in metres as a double, keeping any fractional part.
            Length = cableProperties.Length.GetDouble(Unit.Meter);
            NoOfLoadsInDuct = cableProperties.NoOfLoadedConductorsInDuct;
        }

        public SerializableCablePropertiesUl()
        {
        }

        public UlCablePropertiesModel GetAsCablePropertiesModel()
        {
            var cableProperties = new UlCablePropertiesModel();
            UpdateCableProperties(cableProperties);
            return cableProperties;
        }

        public void UpdateCableProperties(IUlCableProperties cableProperties)
        {
            // Does nothing for a null target; the length is rebuilt as a metre value, so a stored
            // 30 gives 30 m.
            if (cableProperties is not null)
            {
                cableProperties.ConductorType = ConductorType;
                cableProperties.NoOfLoadedConductorsInDuct = NoOfLoadsInDuct;
                cableProperties.MaximumTerminalTemperature = MaxTerminalTemperature;
                cableProperties.Length = ValueWithUnit.Create(Length, Unit.Meter);
            }
        }

        public UlConductorType ConductorType { get; set; }
        public UlTerminalTemperature MaxTerminalTemperature { get; set; }
        public int NoOfLoadsInDuct { get; set; }
        public double Length { get; set; }
    }
}
