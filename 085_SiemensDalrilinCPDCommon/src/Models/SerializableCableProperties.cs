/*
 * Flattens IEC cable properties into plain values for JSON and restores them: the constructor
 * copies from an IIecCableProperties, and UpdateCableProperties writes back into an existing
 * object or, through GetAsIecCablePropertiesModel, into a new IecCablePropertiesModel. Length is
 * the only field converted, from a unit value to metres and back.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class SerializableCableProperties
    {
        public SerializableCableProperties(IIecCableProperties cablePropertiesModel)
        {
            // A null source leaves every field at its default, so a later restore writes a zero
            // length and default enum values.
            if (cablePropertiesModel is null)
            {
                return;
            }

            ConductorMaterial = cablePropertiesModel.ConductorMaterial;
            IECInstallationMethod = cablePropertiesModel.IecInstallationMethod;
            Isolation = cablePropertiesModel.Isolation;
            // Length is stored in metres, keeping any fractional part.
            Length = cablePropertiesModel.Length.GetDouble(Unit.Meter);
            NoOfLoadsInDuct = cablePropertiesModel.NoOfLoadsInDuct;
        }

        /// <summary>
        /// Lets a serializer create an empty instance and fill the properties afterwards.
        /// </summary>
        public SerializableCableProperties()
        {
        }

        public IecCablePropertiesModel GetAsIecCablePropertiesModel()
        {
            var cablePropertiesModel = new IecCablePropertiesModel();
            UpdateCableProperties(cablePropertiesModel);
            return cablePropertiesModel;
        }

        public void UpdateCableProperties(IIecCableProperties cableProperties)
        {
            // A null target is ignored rather than rejected; a stored Length of 12.5 becomes 12.5
            // metres on the target.
            if (cableProperties is not null)
            {
                cableProperties.ConductorMaterial = ConductorMaterial;
                cableProperties.IecInstallationMethod = IECInstallationMethod;
                cableProperties.Isolation = Isolation;
                cableProperties.Length = ValueWithUnit.Create(Length, Unit.Meter);
                cableProperties.NoOfLoadsInDuct = NoOfLoadsInDuct;
            }
        }

        public ConductorMaterial ConductorMaterial { get; set; }
        public IecInstallationMethod IECInstallationMethod { get; set; }
        public Isolation Isolation { get; set; }
        public double Length { get; set; }
        public int NoOfLoadsInDuct { get; set; }
    }
}
