/*
 * Carries the catalog figures of one frequency converter: power and current ratings, line voltage
 * range, mains phases, altitude and temperature limits, frame size, construction, configuration
 * and cooling. It also holds pulse and output frequency values, the regenerative brake and the
 * supported fieldbuses. Values are set once in the constructor and only read afterwards, and four
 * of them are nullable. Clone rebuilds the object from the current values. Equals compares every
 * member, using the Significance library's double comparison for SZDouble quantities and exact
 * equality for the rest, and GetHashCode combines the same members.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using System.Collections.Generic;
using CoolingMethod = Shared.Converter.DomainModel.Common.Enums.CoolingMethod;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <inheritdoc />
    public class FrequencyConverterCatalogData : EqualityComparerBase<FrequencyConverterCatalogData>, ICloneable<FrequencyConverterCatalogData>
    {
        /// <inheritdoc />
        public FrequencyConverterCatalogData(SZDouble ratedPower,
                                            SZDouble ratedCurrent,
                                            SZDouble maxCurrent,
                                            SZDouble? maxRegenerativeCurrent,
                                            SZDouble minLineVoltage,
                                            SZDouble maxLineVoltage,
                                            int mainsPhases,
                                            SZDouble maxInstallationAltitude,
                                            SZDouble maxAmbientTemperature,
                                            string frameSize,
                                            TypeOfConstruction typeOfConstruction,
                                            Configuration configuration,
                                            CoolingMethod coolingMethod,
                                            SZDouble pulseFrequencyFactorySetting,
                                            SZDouble? pulseFrequency,
                                            SZDouble? maxOutputFrequency,
                                            TechnologyRegenerativeBrake? regenerativeBrake,
                                            PulseFrequencyRequirements pulseFrequencyLimits,
                                            IReadOnlyList<TechnologyFieldbus> FieldBus)
        {
            // Each argument is stored as given and nothing is validated, so, for example, a
            // minimum line voltage above the maximum is accepted.
            RatedPower = ratedPower;
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
            // MaxRegenerativeCurrent, PulseFrequency, MaxOutputFrequency and RegenerativeBrake are
            // nullable and may be stored as null.
            MaxRegenerativeCurrent = maxRegenerativeCurrent;
            MinLineVoltage = minLineVoltage;
            MaxLineVoltage = maxLineVoltage;
            MainsPhases = mainsPhases;
            MaxInstallationAltitude = maxInstallationAltitude;
            MaxAmbientTemperature = maxAmbientTemperature;
            FrameSize = frameSize;
            TypeOfConstruction = typeOfConstruction;
            Configuration = configuration;
            CoolingMethod = coolingMethod;
            // The factory pulse frequency is always present, while the PulseFrequency next to it
            // may be null.
            PulseFrequencyFactorySetting = pulseFrequencyFactorySetting;
            PulseFrequency = pulseFrequency;
            MaxOutputFrequency = maxOutputFrequency;
            RegenerativeBrake = regenerativeBrake;
            PulseFrequencyLimits = pulseFrequencyLimits;
            // The parameter has the same name as the property, so this. is needed; without it the
            // parameter would be assigned to itself and the property would stay unset.
            this.FieldBus = FieldBus;
        }

        /// <inheritdoc />
        public int MainsPhases { get; }
        /// <inheritdoc />
        public SZDouble MaxAmbientTemperature { get; }
        /// <inheritdoc />
        public SZDouble MaxCurrent { get; }
        /// <inheritdoc />
        public SZDouble? MaxRegenerativeCurrent { get; }
        /// <inheritdoc />
        public SZDouble MaxInstallationAltitude { get; }
        /// <inheritdoc />
        public SZDouble MaxLineVoltage { get; }
        /// <inheritdoc />
        public SZDouble MinLineVoltage { get; }
        /// <inheritdoc />
        public SZDouble RatedCurrent { get; }
        /// <inheritdoc />
        public SZDouble RatedPower { get; }
        /// <inheritdoc />
        public string FrameSize { get; }
        /// <inheritdoc />
        public TypeOfConstruction TypeOfConstruction { get; }
        /// <inheritdoc />
        public Configuration Configuration { get; }
        /// <inheritdoc />
        public CoolingMethod CoolingMethod { get; }
        /// <inheritdoc />
        public SZDouble PulseFrequencyFactorySetting { get; }
        /// <inheritdoc />
        public SZDouble? PulseFrequency { get; }
        /// <inheritdoc />
        public SZDouble? MaxOutputFrequency { get; }
        /// <inheritdoc />
        public TechnologyRegenerativeBrake? RegenerativeBrake { get; }

        /// <inheritdoc />
        public PulseFrequencyRequirements PulseFrequencyLimits { get; }

        /// <inheritdoc />
        public IReadOnlyList<TechnologyFieldbus> FieldBus { get; }

        /// <inheritdoc />
        public FrequencyConverterCatalogData Clone()
        {
            // PulseFrequencyLimits goes through ?.Clone(), so a null stays null, and the fieldbus
            // list goes through CloneList. The SZDouble values, integer, enums and frame size
            // string are passed as they are.
            return new FrequencyConverterCatalogData(
                RatedPower,
                RatedCurrent,
                MaxCurrent,
                MaxRegenerativeCurrent,
                MinLineVoltage,
                MaxLineVoltage,
                MainsPhases,
                MaxInstallationAltitude,
                MaxAmbientTemperature,
                FrameSize,
                TypeOfConstruction,
                Configuration,
                CoolingMethod,
                PulseFrequencyFactorySetting,
                PulseFrequency,
                MaxOutputFrequency,
                RegenerativeBrake,
                PulseFrequencyLimits?.Clone(),
                FieldBus.CloneList()
            );
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Null and objects of other types return false before any member is read.
            if (obj == null)
            {
                return false;
            }

            // The same reference is equal without comparing any members.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is FrequencyConverterCatalogData compareCatalogData))
            {
                return false;
            }

            // Every SZDouble quantity, nullable ones included, uses the Significance comparison.
            // Mains phases, frame size, construction, configuration, cooling and the nullable
            // brake use exact equality, and the limits and fieldbus list use their own extension
            // methods. The && chain returns false at the first mismatch, so later members are not
            // evaluated.
            return Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedPower, compareCatalogData.RatedPower) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedCurrent, compareCatalogData.RatedCurrent) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxCurrent, compareCatalogData.MaxCurrent) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxRegenerativeCurrent, compareCatalogData.MaxRegenerativeCurrent) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MinLineVoltage, compareCatalogData.MinLineVoltage) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxLineVoltage, compareCatalogData.MaxLineVoltage) &&
                MainsPhases.Equals(compareCatalogData.MainsPhases) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxInstallationAltitude, compareCatalogData.MaxInstallationAltitude) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxAmbientTemperature, compareCatalogData.MaxAmbientTemperature) &&
                FrameSize.Equals(compareCatalogData.FrameSize) &&
                TypeOfConstruction.Equals(compareCatalogData.TypeOfConstruction) &&
                Configuration == compareCatalogData.Configuration &&
                CoolingMethod == compareCatalogData.CoolingMethod &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(PulseFrequencyFactorySetting, compareCatalogData.PulseFrequencyFactorySetting) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(PulseFrequency, compareCatalogData.PulseFrequency) &&
                Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxOutputFrequency, compareCatalogData.MaxOutputFrequency) &&
                RegenerativeBrake.Equals(compareCatalogData.RegenerativeBrake) &&
                PulseFrequencyLimits.ObjectsEqual(compareCatalogData.PulseFrequencyLimits) &&
                FieldBus.SequenceEqualSafe(compareCatalogData.FieldBus);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Adds the members in the order Equals checks them. HashCode.Add accepts null values,
            // so the nullable members can be added directly.
            var hashCode = new System.HashCode();
            hashCode.Add(RatedPower);
            hashCode.Add(RatedCurrent);
            hashCode.Add(MaxCurrent);
            hashCode.Add(MaxRegenerativeCurrent);
            hashCode.Add(MinLineVoltage);
            hashCode.Add(MaxLineVoltage);
            hashCode.Add(MainsPhases);
            hashCode.Add(MaxInstallationAltitude);
            hashCode.Add(MaxAmbientTemperature);
            hashCode.Add(FrameSize);
            hashCode.Add(TypeOfConstruction);
            hashCode.Add(Configuration);
            hashCode.Add(CoolingMethod);
            hashCode.Add(PulseFrequencyFactorySetting);
            hashCode.Add(PulseFrequency);
            hashCode.Add(MaxOutputFrequency);
            hashCode.Add(RegenerativeBrake);
            hashCode.Add(PulseFrequencyLimits);
            // The fieldbus list contributes through GetEnumerableHashCode instead of the list
            // object's own GetHashCode.
            hashCode.Add(FieldBus.GetEnumerableHashCode());
            return hashCode.ToHashCode();
        }
    }
}
