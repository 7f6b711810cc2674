/*
 * Holds the product details of one frequency converter as settable properties, which
 * SS_DEV_GetDetails4Developer fills from the database record; anything it does not fill keeps the
 * placeholder default set on the property. GetDeveloperInfos turns most of these properties into
 * an ordered list of description/value string pairs, with numbers formatted in the invariant
 * culture, and Clone copies the values into a new instance. The service mapping, GetDeveloperInfos
 * and Clone each list the properties by hand, so a new property needs an entry in each of them.
 */
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer
{
    /// <summary>
    /// Implements ICloneable through Clone and IDeveloperInfoProvider through GetDeveloperInfos; a
    /// newly constructed instance carries only the defaults set on its properties.
    /// </summary>
    public class DEV_GetDetails4DeveloperResult : ICloneable<DEV_GetDetails4DeveloperResult>, IDeveloperInfoProvider
    {
        /// <summary>
        /// String properties start as empty strings rather than null, so a result built without a
        /// database lookup still yields empty text values in GetDeveloperInfos.
        /// </summary>
        public string DataID_BaseType { get; set; } = "";
        public string OrderNumber { get; set; } = "";
        /// <summary>
        /// AdditionalOrderNumber is filled by the service from the product's short options, not
        /// from a second order number field.
        /// </summary>
        public string AdditionalOrderNumber { get; set; } = "";
        public string Series { get; set; } = "";
        public string SeriesDescription { get; set; } = "";
        /// <summary>
        /// Minus one marks a series ID that was never set; because it is printed with the invariant
        /// culture, the default shows as "-1".
        /// </summary>
        public int SeriesID { get; set; } = -1;
        public string TypeOfConstruction { get; set; } = "";
        public string FrameSize { get; set; } = "";
        public string CoolingMethod { get; set; } = "";
        public string Configuration { get; set; } = "";

        // General
        public SZDouble MaxAltitude { get; set; } = new SZDouble(0);
        public SZDouble MaxAmbientTemperature { get; set; } = new SZDouble(0);
        /// <summary>
        /// The coolant limits stay null unless set; GetDeveloperInfos then passes a null Value
        /// through the null-conditional call instead of a number.
        /// </summary>
        public SZDouble? MinCoolantTemperature { get; set; } = null;
        public SZDouble? MaxCoolantTemperature { get; set; } = null;

        // Electrical
        public SZDouble RatedCurrent { get; set; } = new SZDouble(0);
        /// <summary>
        /// Non-nullable SZDouble values default to SZDouble(0), so GetDeveloperInfos can read
        /// .Value without a null check before the service overwrites them.
        /// </summary>
        public SZDouble RatedPower { get; set; } = new SZDouble(0);
        public SZDouble MaxCurrent { get; set; } = new SZDouble(0);

        // EnvironmentConstraints
        public SZDouble MinLineVoltage { get; set; } = new SZDouble(0);
        public SZDouble MaxLineVoltage { get; set; } = new SZDouble(0);
        /// <summary>
        /// Three phases is the default until the service copies MainsPhases from the product's
        /// environmental constraints.
        /// </summary>
        public int MainsPhases { get; set; } = 3;

        // Electrical
        public SZDouble ReferenceVoltage { get; set; } = new SZDouble(0);
        /// <summary>
        /// WindingVoltage and OutputVoltageWithoutPulseEdgeModulation are copied by Clone but have
        /// no entry in GetDeveloperInfos.
        /// </summary>
        public SZDouble WindingVoltage { get; set; } = new SZDouble(0);
        public SZDouble OutputVoltageWithoutPulseEdgeModulation { get; set; } = new SZDouble(0);
        /// <summary>
        /// Null when the product supplies no value; the matching GetDeveloperInfos entry then gets
        /// a null Value.
        /// </summary>
        public SZDouble? OutputVoltageWithPulseEdgeModulation { get; set; } = null;
        public SZDouble DCLinkVoltage { get; set; } = new SZDouble(0);
        /// <summary>
        /// Three-state flag: GetDeveloperInfos writes "true", "false" or, when unset, the literal
        /// text "null", unlike the nullable numbers, whose Value itself becomes null.
        /// </summary>
        public bool? DCLinkControlled { get; set; } = null;

        // Misc
        public bool CompactDeviceWithConverter { get; set; } = true;

        /// <summary>
        /// Builds a new list on every call, so callers may change it without affecting this object.
        /// Entries follow this fixed order rather than the order of the property declarations, and
        /// numbers come from SZDouble.Value formatted with the invariant culture, so a value of 1.5
        /// is written with a dot on any locale.
        /// </summary>
        public List<DeveloperInfo> GetDeveloperInfos()
        {
            var infos = new List<DeveloperInfo>
                       {
                           new()
                           {
                               // The first entry is a header row named ProductData with an empty
                               // value, which comes before the product fields.
                               Description = "ProductData",
                               Value = ""
                           },
                           new()
                           {
                               Description = "DataID_BaseType",
                               Value = DataID_BaseType
                           },
                           new()
                           {
                               Description = "Series",
                               Value = Series
                           },
                           new()
                           {
                               Description = "SeriesDescription",
                               Value = SeriesDescription
                           },
                           new()
                           {
                               Description = "SeriesID",
                               Value = SeriesID.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "OrderNumber",
                               Value = OrderNumber
                           },
                           new()
                           {
                               Description = "AdditionalOrderNumber",
                               Value = AdditionalOrderNumber
                           },
                           new()
                           {
                               Description = "TypeOfConstruction",
                               Value = TypeOfConstruction
                           },
                           new()
                           {
                               Description = "FrameSize",
                               Value = FrameSize
                           },
                           new()
                           {
                               Description = "RatedPower",
                               Value = RatedPower.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "RatedCurrent",
                               Value = RatedCurrent.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "CoolingMethod",
                               Value = CoolingMethod
                           },
                           new()
                           {
                               Description = "Configuration",
                               Value = Configuration
                           },
                           new()
                           {
                               Description = "MaxCurrent",
                               Value = MaxCurrent.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "MinLineVoltage",
                               Value = MinLineVoltage.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "MaxLineVoltage",
                               Value = MaxLineVoltage.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "MainsPhases",
                               Value = MainsPhases.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "ReferenceVoltage",
                               Value = ReferenceVoltage.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "DCLinkVoltage",
                               Value = DCLinkVoltage.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "OutputVoltageWithPulseEdgeModulation",
                               Value = OutputVoltageWithPulseEdgeModulation?.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "DCLinkControlled",
                               Value = DCLinkControlled.HasValue
                                           ? DCLinkControlled.Value
                                                 ? "true"
                                                 : "false"
                                           : "null"
                           },
                           new()
                           {
                               Description = "CompactDeviceWithConverter",
                               Value = CompactDeviceWithConverter ? "true" : "false"
                           },
                           new()
                           {
                               Description = "MaxAltitude",
                               Value = MaxAltitude.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "MaxAmbientTemperature",
                               Value = MaxAmbientTemperature.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "MinCoolantTemperature",
                               Value = MinCoolantTemperature?.Value.ToString(CultureInfo.InvariantCulture)
                           },
                           new()
                           {
                               Description = "MaxCoolantTemperature",
                               Value = MaxCoolantTemperature?.Value.ToString(CultureInfo.InvariantCulture)
                           }
                       };

            return infos;
        }
        /// <summary>
        /// Joins the values with "; " between them and returns an empty string for an empty list.
        /// The separator is added only once the accumulated text is non-empty, so ["", "b"] gives
        /// "b", while ["a", "", "c"] gives "a; ; c" because the text is already non-empty when the
        /// empty item arrives.
        /// </summary>
        private string GetStringFromList(List<string> values)
        {
            var res = "";
            foreach (var value in values)
            {
                if (string.IsNullOrEmpty(res) == false)
                {
                    res += "; ";
                }
                res += value;
            }
            return res;
        }

        /// <summary>
        /// Assigns each property to a new instance one by one; a property left out here would keep
        /// its default in the clone. Strings are immutable, and the SZDouble values are assigned as
        /// they are, without any copy call on them.
        /// </summary>
        public DEV_GetDetails4DeveloperResult Clone()
        {
            var clone = new DEV_GetDetails4DeveloperResult();
            {
                clone.DataID_BaseType = DataID_BaseType;
                clone.Series = Series;
                clone.SeriesID = SeriesID;
                clone.OrderNumber = OrderNumber;
                clone.AdditionalOrderNumber = AdditionalOrderNumber;
                clone.SeriesDescription = SeriesDescription;
                clone.TypeOfConstruction = TypeOfConstruction;
                clone.FrameSize = FrameSize;
                clone.CoolingMethod = CoolingMethod;
                clone.Configuration = Configuration;

                clone.MaxAltitude = MaxAltitude;
                clone.MaxAmbientTemperature = MaxAmbientTemperature;
                clone.MinCoolantTemperature = MinCoolantTemperature;
                clone.MaxCoolantTemperature = MaxCoolantTemperature;

                clone.RatedCurrent = RatedCurrent;
                clone.RatedPower = RatedPower;
                clone.MaxCurrent = MaxCurrent;

                clone.MinLineVoltage = MinLineVoltage;
                clone.MaxLineVoltage = MaxLineVoltage;
                clone.MainsPhases = MainsPhases;

                clone.ReferenceVoltage = ReferenceVoltage;
                clone.WindingVoltage = WindingVoltage;
                clone.OutputVoltageWithoutPulseEdgeModulation = OutputVoltageWithoutPulseEdgeModulation;
                clone.OutputVoltageWithPulseEdgeModulation = OutputVoltageWithPulseEdgeModulation;
                clone.DCLinkVoltage = DCLinkVoltage;
                clone.DCLinkControlled = DCLinkControlled;

                clone.CompactDeviceWithConverter = CompactDeviceWithConverter;
            }
            return clone;
        }
    }
}
