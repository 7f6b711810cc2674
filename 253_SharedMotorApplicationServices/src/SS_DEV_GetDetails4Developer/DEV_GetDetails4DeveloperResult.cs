/*
 * Holds one motor's vendor data for developer display, turns it into an ordered list of
 * description/value text pairs, and can produce an independent copy of itself. GetDeveloperInfos
 * reads every scalar property in declaration order and formats numbers with the invariant culture.
 * It renders the list of control methods through GetStringFromList and, when gearbox data is
 * present, appends the gearbox's own entries at the end. Clone rebuilds a new instance property by
 * property, giving the control-method list, the gearbox data and the curves fresh copies.
 */
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using System;
using System.Globalization;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer
{
    /// <summary>
    /// Mutable result object whose properties start at empty strings, zero-valued SZDouble
    /// instances or null, so a fresh instance can be listed or cloned before anything is filled in.
    /// </summary>
    public class DEV_GetDetails4DeveloperResult : ICloneable<DEV_GetDetails4DeveloperResult>, IDeveloperInfoProvider
    {
        #region [Vendor Data]
        //Common attributes
        public MotorBaseTypeId DataID_BaseType { get; set; }
        public string GearboxFullOrderNo { get; set; } = "";
        public string Series { get; set; } = "";
        /// <summary>
        /// Starts at -1 rather than 0, so an instance whose series was never set lists "-1" for
        /// SeriesID.
        /// </summary>
        public int SeriesID { get; set; } = -1;
        public string OrderNumber { get; set; } = "";
        public string AdditionalOrderNumber { get; set; } = "";
        
        //data in GUI
        public SZDouble RatedPower { get; set; } = new SZDouble(0);
        public SZDouble RatedCurrent { get; set; } = new SZDouble(0);
        public SZDouble RatedSpeed { get; set; } = new SZDouble(0);
        public SZDouble RatedTorque { get; set; } = new SZDouble(0);
        public SZDouble ShaftHeight { get; set; } = new SZDouble(0);
        public SZDouble MotorInertia { get; set; } = new SZDouble(0);
        public SZDouble ThermalTimeConstant { get; set; } = new SZDouble(0);
        public string CoolingMethod { get; set; } = "";
        public SZDouble MinSpeed { get; set; } = new SZDouble(0);
        public SZDouble MaxSpeed { get; set; } = new SZDouble(0);
        /// <summary>
        /// Nullable, unlike the speed and torque values above it, so an unset maximum torque lists
        /// with a null value instead of "0".
        /// </summary>
        public SZDouble? MaxTorque { get; set; }
            
        //Additional attributes
        //Common attributes
        public SZDouble? ReferenceVoltage_4RatedCurrent { get; set; }
        /// <summary>
        /// This and ReferenceVoltage_4RatedCurrent are nullable and have no initializer, while
        /// MaxCurrent defaults to zero; the listing treats the two kinds differently.
        /// </summary>
        public SZDouble? MagnetisingCurrent { get; set; }
        public SZDouble MaxCurrent { get; set; } = new SZDouble(0);
            
        //MV attributes
        public SZDouble ReferenceVoltage_Motor { get; set; } = new SZDouble(0);
        public SZDouble WindingVoltage_Motor { get; set; } = new SZDouble(0);
        public bool VoltageSpecificWinding { get; set; }
        public SZDouble MaxCurveShiftFactor { get; set; } = new SZDouble(0);
        public SZDouble MaxCurveYFactor_Main { get; set; } = new SZDouble(0);
        public SZDouble MaxCurveYFactor_Secondary { get; set; } = new SZDouble(0);
            
        //LV attributes
        public string Technology { get; set; } = "";
        public string Operation { get; set; } = "";
        public string Connection { get; set; } = "";
        public bool PauseReduced { get; set; }
        public long NumberOfPoles { get; set; }
        public SZDouble? MotorPhaseResistance_Cold { get; set; }
        public SZDouble? RotatingFieldInductance { get; set; }
        public SZDouble? VoltageConstant { get; set; }
        public SZDouble MaxAltitude { get; set; } = new SZDouble(0);
        public SZDouble MaxAmbientTemperature { get; set; } = new SZDouble(0);
        public SZDouble? MinCoolantTemperature { get; set; }
        public SZDouble? MaxCoolantTemperature { get; set; }
        public SZDouble? MoistureCondensationLimit { get; set; }
        public SZDouble MinVoltage { get; set; } = new SZDouble(0);
        public SZDouble MaxVoltage { get; set; } = new SZDouble(0);
        public SZDouble MaxDCLinkVoltage { get; set; } = new SZDouble(0);
        /// <summary>
        /// Joined into one text by GetStringFromList when listed; Clone gives the copy its own list
        /// instance.
        /// </summary>
        public List<string> SupportedControlMethods { get; set; } = new List<string>();
        public string OptimizedFor { get; set; } = "";

        //Curve data
        public DEV_Curves4DeveloperDetails Curves { get; set; } = new DEV_Curves4DeveloperDetails();

        //Gearbox
        public DEV_GearboxProductData4DeveloperDetails? GearboxData { get; set; }
        #endregion

        /// <summary>
        /// Builds a new list on every call, so callers may change the returned list freely. Entry
        /// order follows the property groups above, and entries from the gearbox data come last.
        /// The curves are not listed here.
        /// </summary>
        public List<DeveloperInfo> GetDeveloperInfos()
        {
            //Common attributes
            List<DeveloperInfo> list = new();
            // Entry with an empty value that comes before all product-data entries.
            list.Add(new DeveloperInfo { Description = "ProductData", Value = "" });
            // Either DataID_BaseType or its ProductId may be null; the chained null checks turn
            // both cases into an empty value instead of throwing.
            list.Add(new DeveloperInfo { Description = "DataID_BaseType", Value = DataID_BaseType?.ProductId?.ToString() ?? "" });
            list.Add(new DeveloperInfo { Description = "GearboxFullOrderNo", Value = GearboxFullOrderNo });
            list.Add(new DeveloperInfo { Description = "Series", Value = Series });
            // The invariant culture keeps the text the same on every machine, for example -1 stays
            // "-1" and 1.5 stays "1.5" rather than "1,5" under a comma-decimal locale.
            list.Add(new DeveloperInfo { Description = "SeriesID", Value = SeriesID.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "OrderNumber", Value = OrderNumber });
            list.Add(new DeveloperInfo { Description = "AdditionalOrderNumber", Value = AdditionalOrderNumber });
            
            //data in GUI
            list.Add(new DeveloperInfo { Description = "RatedPower", Value = RatedPower.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "RatedCurrent", Value = RatedCurrent.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "RatedSpeed", Value = RatedSpeed.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "RatedTorque", Value = RatedTorque.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "ShaftHeight", Value = ShaftHeight.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MotorInertia", Value = MotorInertia.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "ThermalTimeConstant", Value = ThermalTimeConstant.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "CoolingMethod", Value = CoolingMethod });
            list.Add(new DeveloperInfo { Description = "MinSpeed", Value = MinSpeed.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxSpeed", Value = MaxSpeed.Value.ToString(CultureInfo.InvariantCulture) });
            // For nullable values the ?. operator skips the formatting and stores a null Value
            // when the property is null. Non-nullable values always produce text, "0" when left at
            // their default.
            list.Add(new DeveloperInfo { Description = "MaxTorque", Value = MaxTorque?.Value.ToString(CultureInfo.InvariantCulture) });
                
            //Additional attributes
            //Common attributes
            list.Add(new DeveloperInfo { Description = "ReferenceVoltage_4RatedCurrent", Value = ReferenceVoltage_4RatedCurrent?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MagnetisingCurrent", Value = MagnetisingCurrent?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxCurrent", Value = MaxCurrent.Value.ToString(CultureInfo.InvariantCulture) });
                
            //MV attributes
            list.Add(new DeveloperInfo { Description = "ReferenceVoltage_Motor", Value = ReferenceVoltage_Motor.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "WindingVoltage_Motor", Value = WindingVoltage_Motor.Value.ToString(CultureInfo.InvariantCulture) });
            // Written out explicitly so the text is lowercase "true"/"false"; bool.ToString would
            // give "True"/"False".
            list.Add(new DeveloperInfo { Description = "VoltageSpecificWinding", Value = VoltageSpecificWinding ? "true" : "false" });
            list.Add(new DeveloperInfo { Description = "MaxCurveShiftFactor", Value = MaxCurveShiftFactor.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxCurveYFactor_Main", Value = MaxCurveYFactor_Main.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxCurveYFactor_Secondary", Value = MaxCurveYFactor_Secondary.Value.ToString(CultureInfo.InvariantCulture) });
                
            //LV attributes
            list.Add(new DeveloperInfo { Description = "Technology", Value = Technology });
            list.Add(new DeveloperInfo { Description = "Operation", Value = Operation });
            list.Add(new DeveloperInfo { Description = "Connection", Value = Connection });
            list.Add(new DeveloperInfo { Description = "PauseReduced", Value = PauseReduced ? "true" : "false" });
            // NumberOfPoles is a plain long with no initializer, so it lists as "0" until set.
            list.Add(new DeveloperInfo { Description = "NumberOfPoles", Value = NumberOfPoles.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MotorPhaseResistance_Cold", Value = MotorPhaseResistance_Cold?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "RotatingFieldInductance", Value = RotatingFieldInductance?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "VoltageConstant", Value = VoltageConstant?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxAltitude", Value = MaxAltitude.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxAmbientTemperature", Value = MaxAmbientTemperature.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MinCoolantTemperature", Value = MinCoolantTemperature?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxCoolantTemperature", Value = MaxCoolantTemperature?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MoistureCondensationLimit", Value = MoistureCondensationLimit?.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MinVoltage", Value = MinVoltage.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxVoltage", Value = MaxVoltage.Value.ToString(CultureInfo.InvariantCulture) });
            list.Add(new DeveloperInfo { Description = "MaxDCLinkVoltage", Value = MaxDCLinkVoltage.Value.ToString(CultureInfo.InvariantCulture) });
            // An empty list lists as an empty string.
            list.Add(new DeveloperInfo { Description = "SupportedControlMethods", Value = GetStringFromList(SupportedControlMethods) });
            list.Add(new DeveloperInfo { Description = "OptimizedFor", Value = OptimizedFor });

            //Gearbox
            if (GearboxData != null)
            {
                // Gearbox entries are appended only when gearbox data exists; without it the list
                // ends with OptimizedFor.
                list.AddRange(GearboxData.GetDeveloperInfos());
            }

            return list;
        }

        /// <summary>
        /// Joins the strings with "; ". A separator is added only once the result is non-empty, so
        /// empty strings at the start leave no leading separator. Worked examples: ["", "A", "B"]
        /// gives "A; B", while ["A", "", "B"] gives "A; ; B" because the result is already
        /// non-empty when the empty item arrives.
        /// </summary>
        private string GetStringFromList(List<string> values)
        {
            string result = "";
            foreach (string currentString in values)
            {
                // The check is on the text built so far, not on the loop position. This is what
                // lets leading empty items be skipped without a separator.
                if (!string.IsNullOrEmpty(result))
                {
                    result += "; ";
                }
                result += currentString;
            }

            return result;
        }

        /// <summary>
        /// Copies each property to a new instance by plain assignment. The exceptions are the
        /// control-method list, which is copied into a new List, and the gearbox data and curves,
        /// which are produced by their own Clone methods. Any new property must be added here as
        /// well, or the copy keeps the initializer default.
        /// </summary>
        public DEV_GetDetails4DeveloperResult Clone()
        {
            DEV_GetDetails4DeveloperResult result = new();

            // Plain assignments: the strings are immutable, and the SZDouble and base-type values
            // are carried over as they are, with no Clone call.
            result.DataID_BaseType = DataID_BaseType;
            result.GearboxFullOrderNo = GearboxFullOrderNo;
            result.Series = Series;
            result.SeriesID = SeriesID;
            result.OrderNumber = OrderNumber;
            result.AdditionalOrderNumber = AdditionalOrderNumber;
            result.RatedPower = RatedPower;
            result.RatedCurrent = RatedCurrent;
            result.RatedSpeed = RatedSpeed;
            result.RatedTorque = RatedTorque;
            result.ShaftHeight = ShaftHeight;
            result.MotorInertia = MotorInertia;
            result.ThermalTimeConstant = ThermalTimeConstant;
            result.CoolingMethod = CoolingMethod;
            result.MinSpeed = MinSpeed;
            result.MaxSpeed = MaxSpeed;
            result.MaxTorque = MaxTorque;
            result.ReferenceVoltage_4RatedCurrent = ReferenceVoltage_4RatedCurrent;
            result.MagnetisingCurrent = MagnetisingCurrent;
            result.MaxCurrent = MaxCurrent;
            result.ReferenceVoltage_Motor = ReferenceVoltage_Motor;
            result.WindingVoltage_Motor = WindingVoltage_Motor;
            result.VoltageSpecificWinding = VoltageSpecificWinding;
            result.MaxCurveShiftFactor = MaxCurveShiftFactor;
            result.MaxCurveYFactor_Main = MaxCurveYFactor_Main;
            result.MaxCurveYFactor_Secondary = MaxCurveYFactor_Secondary;

            result.Technology = Technology;
            result.Operation = Operation;
            result.Connection = Connection;
            result.PauseReduced = PauseReduced;
            result.NumberOfPoles = NumberOfPoles;
            result.MotorPhaseResistance_Cold = MotorPhaseResistance_Cold;
            result.RotatingFieldInductance = RotatingFieldInductance;
            result.VoltageConstant = VoltageConstant;
            result.MaxAltitude = MaxAltitude;
            result.MaxAmbientTemperature = MaxAmbientTemperature;
            result.MinCoolantTemperature = MinCoolantTemperature;
            result.MaxCoolantTemperature = MaxCoolantTemperature;
            result.MoistureCondensationLimit = MoistureCondensationLimit;
            result.MinVoltage = MinVoltage;
            result.MaxVoltage = MaxVoltage;
            result.MaxDCLinkVoltage = MaxDCLinkVoltage;
            // A new list with the same items, so adding or removing control methods on the copy
            // leaves the original's list unchanged.
            result.SupportedControlMethods = new List<string>(SupportedControlMethods);
            result.OptimizedFor = OptimizedFor;

            //Gearbox
            if (GearboxData != null)
            {
                // When GearboxData is null this branch is skipped, and the new instance keeps its
                // own null default, so the copy also has no gearbox data.
                result.GearboxData = GearboxData.Clone();
            }

            // Called without a null check, so Curves must be non-null at clone time; it starts
            // non-null from its initializer but can be set to null through the public setter.
            result.Curves = Curves.Clone();
            
            return result;
        }
    }
}
