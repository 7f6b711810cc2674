/*
 * Holds the default settings for a load's cable outside the cabinet: air temperature, utilization
 * category, minimum cross section and the cable itself. Defaults from the constructor can be
 * overridden from a string dictionary by FromDictionary and written back by ToDictionary. Both use
 * the same keys and fixed units, so a saved dictionary reloads to the same values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    public class IecLoadDefaults : IIecLoadDefaults
    {
        /// <summary>
        /// Backing store for CableOutside; the setter makes sure it holds either null or an
        /// IecCableProperties.
        /// </summary>
        private IecCableProperties _cableOutside;

        /// <summary>
        /// Starting values used whenever FromDictionary finds no entry: 25 °C, Ac2, 1.5 mm², and a
        /// 25 m PVC copper cable laid by method A1 with 2 loads in the duct.
        /// </summary>
        public IecLoadDefaults()
        {
            AirTemperatureOutsideCabinet = ValueWithUnit.Create(25d, Unit.DegreeCentiGrade);
            IECUtilizationCategory = IecUtilizationCategory.Ac2;
            MinimumCableCrossSectionOutside = ValueWithUnit.Create(1.5, Unit.SquareMilliMeter);
            CableOutside = new IecCableProperties
            {
                ConductorMaterial = ConductorMaterial.Cu,
                IecInstallationMethod = IecInstallationMethod.A1,
                NoOfLoadsInDuct = 2,
                Isolation = Isolation.PvcIsolatedHalfCurve,
                Length = ValueWithUnit.Create(25, Unit.Meter ),
            };
        }

        /// <summary>
        /// Each missing key keeps the current value. A parse failure throws at that point, so
        /// settings already read stay changed.
        /// </summary>
        public void FromDictionary(Dictionary<string, string> data)
        {
            if (data.ContainsKey("MinimumCableCrossSectionOutside"))
            {
                MinimumCableCrossSectionOutside =
                    ValueWithUnit.Create(data["MinimumCableCrossSectionOutside"], Unit.SquareMilliMeter,
                        CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("AirTemperatureOutsideCabinet"))
            {
                AirTemperatureOutsideCabinet =
                    ValueWithUnit.Create(data["AirTemperatureOutsideCabinet"], Unit.DegreeCentiGrade,
                        CultureInfo.InvariantCulture);
            }

            if (data.ContainsKey("IECUtilizationCategory"))
                IECUtilizationCategory = Parse<IecUtilizationCategory>(data["IECUtilizationCategory"]);
            

            // The cable is replaced only when all five keys are present; if any is missing, the
            // whole current cable stays.
            if (data.ContainsKey("Length") && data.ContainsKey("Isolation") && data.ContainsKey("ConductorMaterial") &&
                data.ContainsKey("IecInstallationMethod") && data.ContainsKey("NoOfLoadsInDuct"))
            {
                CableOutside = new IecCableProperties
                {
                    Length = ValueWithUnit.Create(data["Length"], Unit.Meter, CultureInfo.InvariantCulture),
                    Isolation = Parse<Isolation>(data["Isolation"]),
                    NoOfLoadsInDuct = int.Parse(data["NoOfLoadsInDuct"]),
                    ConductorMaterial = Parse<ConductorMaterial>(data["ConductorMaterial"]),
                    IecInstallationMethod = Parse<IecInstallationMethod>(data["IecInstallationMethod"])
                };
            }
        }

        /// <summary>
        /// Only the CableOutside setter raises this; the auto-properties below change silently.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Enum.Parse matches names case-sensitively and throws ArgumentException on an unknown
        /// name.
        /// </summary>
        private T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Needs a non-null CableOutside. Each quantity is converted to the unit FromDictionary
        /// assumes, for example 25 m is written as "25" under "Length".
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "AirTemperatureOutsideCabinet", AirTemperatureOutsideCabinet.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) },
                { "IECUtilizationCategory", IECUtilizationCategory.ToString() },
                { "MinimumCableCrossSectionOutside", MinimumCableCrossSectionOutside.AsUnit(Unit.SquareMilliMeter).ToString(CultureInfo.InvariantCulture) },
                { "Length", CableOutside.Length.AsUnit(Unit.Meter).ToString(CultureInfo.InvariantCulture) },
                { "Isolation", CableOutside.Isolation.ToString() },
                { "ConductorMaterial", CableOutside.ConductorMaterial.ToString() },
                { "IecInstallationMethod", CableOutside.IecInstallationMethod.ToString() },
                { "NoOfLoadsInDuct", CableOutside.NoOfLoadsInDuct.ToString() }
            };
        }

        public IIecCableProperties CableOutside
        {
            get => _cableOutside;
            set
            {
                // Comparing references skips the notification when the same object is assigned
                // again.
                if (_cableOutside == value) return;
                // An IecCableProperties is stored as the same shared instance. Any other
                // implementation is copied field by field into a new one, and null stays null.
                _cableOutside = value as IecCableProperties ?? (value == null ? null : new IecCableProperties
                {
                    ConductorMaterial = value.ConductorMaterial,
                    IecInstallationMethod = value.IecInstallationMethod,
                    NoOfLoadsInDuct = value.NoOfLoadsInDuct,
                    Isolation = value.Isolation,
                    Length = value.Length,
                });
                OnPropertyChanged(nameof(CableOutside));
            }
        }

        /// <summary>
        /// Read and written in degrees Celsius by the dictionary methods.
        /// </summary>
        public ValueWithUnit AirTemperatureOutsideCabinet { get; set; }

        public IecUtilizationCategory IECUtilizationCategory { get; set; }

        public ValueWithUnit MinimumCableCrossSectionOutside { get; set; }
    }
}
