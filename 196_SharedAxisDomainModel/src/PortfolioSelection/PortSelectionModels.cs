using Compare = Siemens.Sizer.Significance.Compare;
using System;

using Shared.Axis.DomainModel.PortfolioSelection;

using Shared.Common.DomainModel.Commons.Enums;

using Siemens.Sizer.Significance;

namespace Shared.Axis.DomainModel.PortfolioSelection
{
    #region Motor
    /// <summary>
    /// PF: SeriesMotor
    /// </summary>
    public sealed class PortSelMotorSeries : IPortSelMotorSeries, Common.DomainModel.ICloneable<IPortSelMotorSeries>, IEquatable<IPortSelMotorSeries>
    {
        /// <summary>
        /// The series identifier
        /// </summary>
        public int SeriesID { get; set; }
        /// <summary>
        /// The series description
        /// </summary>
        public string? SeriesDescription { get; set; }
        /// <summary>
        /// The type
        /// </summary>
        public string? Type { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [gearbox required].
        /// </summary>
        /// <value><c>true</c> if [gearbox required]; otherwise, <c>false</c>.</value>
        public bool GearboxRequired { get; set; }
        /// <summary>
        /// Gets or sets the gearbox coupling.
        /// </summary>
        /// <value>The gearbox coupling.</value>
        public string? GearboxCoupling { get; set; }
        /// <summary>
        /// The ex protection gas
        /// </summary>
        public int EXProtectionGas { get; set; }
        /// <summary>
        /// The ex protection dust
        /// </summary>
        public int EXProtectionDust { get; set; }
        /// <summary>
        /// The supported control methods
        /// </summary>
        public string SupportedControlMethods { get; set; } = null!; // PF: Voltage/Frequency,Flux Vector

        /// <summary>
        /// Gets or sets a value indicating whether [limit speed for vector control].
        /// </summary>
        /// <value><c>true</c> if [limit speed for vector control]; otherwise, <c>false</c>.</value>
        public bool LimitSpeedForVectorControl { get; set; }
        /// <summary>
        /// The ambient temperature maximum
        /// </summary>
        public int AmbientTemperatureMax { get; set; }
        /// <summary>
        /// The installation altitude maximum
        /// </summary>
        public int InstallationAltitudeMax { get; set; }
        /// <summary>
        /// P455
        /// </summary>
        public double? RatedPowerMin { get; set; }
        /// <summary>
        /// P456
        /// </summary>
        public double? RatedPowerMax { get; set; }
        /// <summary>
        /// The certificates
        /// </summary>
        public string? Certificates { get; set; }
        /// <summary>
        /// The standard supply system
        /// </summary>
        public string? StandardSupplySystem { get; set; }
        /// <summary>
        /// The Product Order
        /// </summary>
        public int ProductOrder { get; set; }

        /// <summary>
        /// Is series siemens or third party.
        /// </summary>
        public bool IsSiemens { get; private init; }

        /// <summary>
        /// Name of the manufacturer.
        /// </summary>
        public string ManufacturerName { get; private init; } = default!;

        /// <summary>
        /// Initializes a new instance of the <see cref="PortSelMotorSeries"/> class.
        /// </summary>
        public PortSelMotorSeries() { }

#pragma warning disable CS1573 // Parameter has no matching param tag in the XML comment (but other parameters do)

        /// <summary>
        /// Initializes a new instance of the <see cref="PortSelMotorSeries"/> class.
        /// </summary>
        /// <param name="seriesId">The series identifier.</param>
        /// <param name="seriesDescription">The series description.</param>
        /// <param name="type">The type.</param>
        /// <param name="gearboxRequired">if set to <c>true</c> [gearbox required].</param>
        /// <param name="gearboxCoupling">The gearbox coupling.</param>
        /// <param name="exProtectionGas">The ex protection gas.</param>
        /// <param name="exProtectionDust">The ex protection dust.</param>
        /// <param name="supportedControlMethods">The supported control methods.</param>
        /// <param name="ambientTemperatureMax">The ambient temperature maximum.</param>
        /// <param name="installationAltitudeMax">The installation altitude maximum.</param>
        /// <param name="ratedPowerMin">The rated power minimum.</param>
        /// <param name="ratedPowerMax">The rated power maximum.</param>
        /// <param name="certificates">The certificates.</param>
        /// <param name="standardSupplySystem">The standard supply system.</param>
        /// <param name="limitSpeedForVectorControl">if set to <c>true</c> [limit speed for vector control].</param>
        public PortSelMotorSeries(int seriesId, string seriesDescription, string type,
#pragma warning restore CS1573 // Parameter has no matching param tag in the XML comment (but other parameters do)
                                    bool gearboxRequired, string gearboxCoupling,
                                    int exProtectionGas, int exProtectionDust, string supportedControlMethods,
                                    int ambientTemperatureMax, int installationAltitudeMax, double? ratedPowerMin,
                                    double? ratedPowerMax, string certificates, string standardSupplySystem,
                                    bool limitSpeedForVectorControl, int order, bool isSiemens, string manufacturerName)
        {
            // Every argument is stored as given, with no null or range checks. Clone rebuilds the
            // instance through this constructor, so a new property needs a parameter here, an
            // argument in Clone, a term in Equals and an entry in GetHashCode, or a clone will
            // differ from its source.
            SeriesID = seriesId;
            SeriesDescription = seriesDescription;
            Type = type;
            GearboxRequired = gearboxRequired;
            GearboxCoupling = gearboxCoupling;
            EXProtectionGas = exProtectionGas;
            EXProtectionDust = exProtectionDust;
            // SupportedControlMethods is declared non-nullable, but a null argument is still
            // stored unchanged. Equals compares it with == and the hash adds it through
            // HashCode.Add, and both accept null.
            SupportedControlMethods = supportedControlMethods;
            AmbientTemperatureMax = ambientTemperatureMax;
            InstallationAltitudeMax = installationAltitudeMax;
            // Both power bounds may be null. The == comparison in Equals treats two nulls as equal
            // and a null as unequal to any number.
            RatedPowerMin = ratedPowerMin;
            RatedPowerMax = ratedPowerMax;
            Certificates = certificates;
            StandardSupplySystem = standardSupplySystem;
            LimitSpeedForVectorControl = limitSpeedForVectorControl;
            // The parameter named order feeds ProductOrder, so Clone passes ProductOrder in this
            // position.
            ProductOrder = order;
            // IsSiemens and ManufacturerName have private init accessors, so outside this class
            // they can only be set through this constructor. An instance built with the
            // parameterless constructor keeps false and null, because default! on a string is null
            // and only silences the nullable warning.
            IsSiemens = isSiemens;
            ManufacturerName = manufacturerName;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public IPortSelMotorSeries Clone()
            => new PortSelMotorSeries(SeriesID, SeriesDescription!, Type!,
                                                     GearboxRequired, GearboxCoupling!, EXProtectionGas,
                                                     EXProtectionDust, SupportedControlMethods,
                                                     AmbientTemperatureMax,
                                                     InstallationAltitudeMax, RatedPowerMin,
                                                     RatedPowerMax, Certificates!, StandardSupplySystem!,
                                                     LimitSpeedForVectorControl, ProductOrder, IsSiemens, ManufacturerName);

        /// <summary>
        /// Determines whether the specified <see cref="object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj) => Equals(obj as PortSelMotorSeries);

        /// <summary>
        /// Determines whether the specified <see cref="PortSelMotorSeries"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="PortSelMotorSeries"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="PortSelMotorSeries"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IPortSelMotorSeries? other)
            => other is not null && other.SeriesID == SeriesID && other.SeriesDescription == SeriesDescription
                                 && other.Type == Type && other.GearboxRequired == GearboxRequired
                                 && other.GearboxCoupling == GearboxCoupling
                                 && other.EXProtectionGas == EXProtectionGas && other.EXProtectionDust == EXProtectionDust
                                 && other.SupportedControlMethods == SupportedControlMethods
                                 && other.LimitSpeedForVectorControl == LimitSpeedForVectorControl
                                 && other.AmbientTemperatureMax == AmbientTemperatureMax
                                 && other.InstallationAltitudeMax == InstallationAltitudeMax
                                 && other.RatedPowerMin == RatedPowerMin && other.RatedPowerMax == RatedPowerMax
                                 && other.Certificates == Certificates
                                 && other.StandardSupplySystem == StandardSupplySystem
                                 && other.ProductOrder == ProductOrder
                                 && other.IsSiemens == IsSiemens
                                 && other.ManufacturerName == ManufacturerName;

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // This hashes exactly the eighteen members that Equals compares, so equal instances
            // hash alike. A member added to one must be added to the other. String members compare
            // with ==, which is ordinal and case-sensitive, and the default string hash agrees
            // with that. Every property is settable, so changing one after the instance is used as
            // a set element or dictionary key leaves it filed under its old hash.
            var hashCode = new HashCode();
            hashCode.Add(SeriesID);
            hashCode.Add(SeriesDescription);
            hashCode.Add(Type);
            hashCode.Add(GearboxRequired);
            hashCode.Add(GearboxCoupling);
            hashCode.Add(EXProtectionGas);
            hashCode.Add(EXProtectionDust);
            hashCode.Add(SupportedControlMethods);
            hashCode.Add(LimitSpeedForVectorControl);
            hashCode.Add(AmbientTemperatureMax);
            hashCode.Add(InstallationAltitudeMax);
            hashCode.Add(RatedPowerMin);
            hashCode.Add(RatedPowerMax);
            hashCode.Add(Certificates);
            hashCode.Add(StandardSupplySystem);
            hashCode.Add(ProductOrder);
            hashCode.Add(IsSiemens);
            hashCode.Add(ManufacturerName);
            return hashCode.ToHashCode();
        }
    }
    #endregion
    
    #region Gearbox
    /// <summary>
    /// Catalogue entry for a gearbox series. It has only the parameterless constructor, so Clone
    /// copies each property through an object initializer, and any new property must be added there
    /// as well as to Equals and GetHashCode. Unlike the motor series, IsSiemens and
    /// ManufacturerName have public setters here. Equals(object) forwards to the typed overload and
    /// returns false for null and for anything that is not a PortSelGearboxSeries.
    /// </summary>
    public sealed class PortSelGearboxSeries : IPortSelGearboxSeries, Common.DomainModel.ICloneable<IPortSelGearboxSeries>
    {
        /// <summary>
        /// Gets the series id.
        /// </summary>
        /// <value>The series id.</value>
        public int SeriesId { get; set; }

        /// <summary>
        /// Gets the series description.
        /// </summary>
        /// <value>The series description.</value>
        public string? SeriesDescription { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string? Type { get; set; }

        /// <summary>
        /// Gets the aligment.
        /// </summary>
        /// <value>The aligment.</value>
        public string? Aligment { get; set; }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public string? Image { get; set; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        public string? Category { get; set; }

        /// <summary>
        /// Gets the installation.
        /// </summary>
        /// <value>The installation.</value>
        public string? Installation { get; set; }

        /// <summary>
        /// Gets the output direction.
        /// </summary>
        /// <value>The output direction.</value>
        public string? OutputDirection { get; set; }

        /// <summary>
        /// Gets the output torque minimum.
        /// </summary>
        /// <value>The output torque minimum.</value>
        public double OutputTorqueMin { get; set; }

        /// <summary>
        /// Gets the output torque maximum.
        /// </summary>
        /// <value>The output torque maximum.</value>
        public double OutputTorqueMax { get; set; }

        /// <summary>
        /// Gets the planetary rating output torque.
        /// </summary>
        /// <value>The planetary rating output torque.</value>
        public int? PlanetaryRatingOutputTorque { get; set; }

        /// <summary>
        /// Gets the planetary rating backlash.
        /// </summary>
        /// <value>The planetary rating backlash.</value>
        public int? PlanetaryRatingBacklash { get; set; }

        /// <summary>
        /// Gets the planetary rating bearing load.
        /// </summary>
        /// <value>The planetary rating bearing load.</value>
        public int? PlanetaryRatingBearingLoad { get; set; }

        /// <summary>
        /// Gets the planetary rating torsional stiffness.
        /// </summary>
        /// <value>The planetary rating torsional stiffness.</value>
        public int? PlanetaryRatingTorsionalStiffness { get; set; }

        /// <summary>
        /// Gets the planetary rating price.
        /// </summary>
        /// <value>The planetary rating price.</value>
        public int? PlanetaryRatingPrice { get; set; }

        /// <summary>
        /// Gets the planetary product order.
        /// </summary>
        /// <value>The planetary product order.</value>
        public int? PlanetaryProductOrder { get; set; }

        /// <summary>
        /// Is series siemens or third party.
        /// </summary>
        public bool IsSiemens { get; set; }

        /// <summary>
        /// Name of the manufacturer.
        /// </summary>
        public string? ManufacturerName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortSelGearboxSeries"/> class.
        /// </summary>
        public PortSelGearboxSeries() { }

        /// <summary>
        /// Creates a clone of the Current object.
        /// </summary>
        /// <returns></returns>
        public IPortSelGearboxSeries Clone()
            => new PortSelGearboxSeries
            {
                SeriesId = SeriesId,
                SeriesDescription = SeriesDescription,
                Type = Type,
                Aligment = Aligment,
                Image = Image,
                Category = Category,
                OutputDirection = OutputDirection,
                Installation = Installation,
                OutputTorqueMax = OutputTorqueMax,
                OutputTorqueMin = OutputTorqueMin,
                PlanetaryRatingBacklash = PlanetaryRatingBacklash,
                PlanetaryRatingBearingLoad = PlanetaryRatingBearingLoad,
                PlanetaryRatingOutputTorque = PlanetaryRatingOutputTorque,
                PlanetaryRatingPrice = PlanetaryRatingPrice,
                PlanetaryRatingTorsionalStiffness = PlanetaryRatingTorsionalStiffness,
                PlanetaryProductOrder = PlanetaryProductOrder,
                IsSiemens = IsSiemens,
                ManufacturerName = ManufacturerName
            };

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
            => Equals(obj as PortSelGearboxSeries);

        /// <summary>
        /// Determines whether the specified <see cref="PortSelGearboxSeries"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="PortSelGearboxSeries"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="PortSelGearboxSeries"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(PortSelGearboxSeries? other)
            => other is not null
               && other.SeriesId == SeriesId && other.SeriesDescription == SeriesDescription
               && other.Type == Type && other.Aligment == Aligment
               && other.Image == Image && other.Category == Category
               && other.Installation == Installation && other.OutputDirection == OutputDirection
               && Compare.Double.IsEqual(OutputTorqueMin, other.OutputTorqueMin)
               && Compare.Double.IsEqual(OutputTorqueMax, other.OutputTorqueMax)
               && other.PlanetaryRatingOutputTorque == PlanetaryRatingOutputTorque
               && other.PlanetaryRatingBacklash == PlanetaryRatingBacklash
               && other.PlanetaryRatingBearingLoad == PlanetaryRatingBearingLoad
               && other.PlanetaryRatingTorsionalStiffness == PlanetaryRatingTorsionalStiffness
               && other.PlanetaryRatingPrice == PlanetaryRatingPrice
               && other.PlanetaryProductOrder == PlanetaryProductOrder
               && other.IsSiemens == IsSiemens
               && other.ManufacturerName == ManufacturerName;

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // This covers the same eighteen members as Equals, including the five nullable
            // planetary ratings, which add as null when unset. All properties are settable, so
            // mutating an instance already held in a hash-based collection strands it under its
            // old hash.
            var hashCode = new HashCode();
            hashCode.Add(SeriesId);
            hashCode.Add(SeriesDescription);
            hashCode.Add(Type);
            hashCode.Add(Aligment);
            hashCode.Add(Image);
            hashCode.Add(Category);
            hashCode.Add(Installation);
            hashCode.Add(OutputDirection);
            hashCode.Add(OutputTorqueMin);
            hashCode.Add(OutputTorqueMax);
            hashCode.Add(PlanetaryRatingOutputTorque);
            hashCode.Add(PlanetaryRatingBacklash);
            hashCode.Add(PlanetaryRatingBearingLoad);
            hashCode.Add(PlanetaryRatingTorsionalStiffness);
            hashCode.Add(PlanetaryRatingPrice);
            hashCode.Add(PlanetaryProductOrder);
            hashCode.Add(IsSiemens);
            hashCode.Add(ManufacturerName);
            return hashCode.ToHashCode();
        }
    }
    #endregion

    #region FrequencyConverter
    /// <summary>
    /// Catalogue entry for a converter series with five values, all of which Clone copies and
    /// Equals compares. Equals(object) casts to the interface rather than to this class, so any
    /// IPortSelFreqConvSeries carrying the same five values compares equal. GetHashCode combines
    /// the same five values with HashCode.Combine, so equal instances hash alike.
    /// </summary>
    public sealed class PortSelFreqConvSeries : IPortSelFreqConvSeries, Common.DomainModel.ICloneable<IPortSelFreqConvSeries>, IEquatable<IPortSelFreqConvSeries>
    {
        /// <summary>
        /// Gets or sets the series identifier.
        /// </summary>
        /// <value>The series identifier.</value>
        public int SeriesID { get; set; }
        /// <summary>
        /// Gets or sets the series description.
        /// </summary>
        /// <value>The series description.</value>
        public string? SeriesDescription { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [multiaxis supported].
        /// </summary>
        /// <value><c>true</c> if [multiaxis supported]; otherwise, <c>false</c>.</value>
        public bool MultiaxisSupported { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [dc link supported].
        /// </summary>
        /// <value><c>true</c> if [dc link supported]; otherwise, <c>false</c>.</value>
        public bool DcLinkSupported { get; set; }
        /// <summary>
        /// Gets or sets the certificates.
        /// </summary>
        /// <value>The certificates.</value>
        public string? Certificates { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortSelFreqConvSeries"/> class.
        /// </summary>
        public PortSelFreqConvSeries() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortSelFreqConvSeries" /> class.
        /// </summary>
        /// <param name="seriesID">The series identifier.</param>
        /// <param name="seriesDescription">The series description.</param>
        /// <param name="multiaxisSupported">if set to <c>true</c> [multiaxis supported].</param>
        /// <param name="dcLinkSupported">if set to <c>true</c> [dc link supported].</param>
        /// <param name="certificates">The certificates.</param>
        public PortSelFreqConvSeries(int seriesID, string seriesDescription, bool multiaxisSupported,
                                     bool dcLinkSupported, string certificates)
        {
            // The arguments are stored unchanged. Clone passes the nullable description and
            // certificates back in with !, which has no effect at run time, so a null string
            // survives cloning as null.
            SeriesID = seriesID;
            SeriesDescription = seriesDescription;
            MultiaxisSupported = multiaxisSupported;
            DcLinkSupported = dcLinkSupported;
            Certificates = certificates;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public IPortSelFreqConvSeries Clone()
            => new PortSelFreqConvSeries(SeriesID, SeriesDescription!, MultiaxisSupported,
                                  DcLinkSupported, Certificates!);

        /// <summary>
        /// Determines whether the specified <see cref="PortSelFreqConvSeries" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="PortSelFreqConvSeries" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="PortSelFreqConvSeries" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IPortSelFreqConvSeries? other)
            => other is not null && other.SeriesDescription == SeriesDescription && other.SeriesID == SeriesID
                    && other.MultiaxisSupported == MultiaxisSupported && other.DcLinkSupported == DcLinkSupported
                    && other.Certificates == Certificates;

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj) => Equals(obj as IPortSelFreqConvSeries);

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
            => HashCode.Combine(SeriesID, SeriesDescription, MultiaxisSupported, DcLinkSupported, Certificates);
    }
    #endregion

    #region CountryPreselections
    /// <summary>
    /// Supply defaults for one country. Equality covers all four properties, with ordinal,
    /// case-sensitive string comparison, so two entries for the same country name that differ only
    /// in certificates or voltage are distinct. Equals(object) accepts any
    /// IPortSelCountryPreselections, and the hash combines the same four values.
    /// </summary>
    public sealed class PortSelCountryPreselections : IPortSelCountryPreselections, Common.DomainModel.ICloneable<IPortSelCountryPreselections>, IEquatable<IPortSelCountryPreselections>
    {
        /// <summary>
        /// Gets or sets the name of the country.
        /// </summary>
        /// <value>The name of the country.</value>
        public string? CountryName { get; set; }

        /// <summary>
        /// Gets or sets the standard supply system.
        /// </summary>
        /// <value>The standard supply system.</value>
        public string? StandardSupplySystem { get; set; }

        /// <summary>
        /// Gets or sets the lowest supply voltage.
        /// </summary>
        /// <value>The lowest supply voltage.</value>
        public int? LowestSupplyVoltage { get; set; }

        /// <summary>
        /// Gets or sets the certificates.
        /// </summary>
        /// <value>The certificates.</value>
        public string? Certificates { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortSelCountryPreselections"/> class.
        /// </summary>
        public PortSelCountryPreselections() { }

        /// <summary>
        /// Clone goes through this constructor. A null LowestSupplyVoltage stays null, and the
        /// null-forgiving arguments in Clone let null strings pass through as well.
        /// </summary>
        public PortSelCountryPreselections(string countryName, string standardSupplySystem,
                                           int? lowestSupplyVoltage, string certificates)
        {
            CountryName = countryName;
            StandardSupplySystem = standardSupplySystem;
            LowestSupplyVoltage = lowestSupplyVoltage;
            Certificates = certificates;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
            => Equals(obj as IPortSelCountryPreselections);

        /// <summary>
        /// Determines whether the specified <see cref="PortSelCountryPreselections" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="PortSelCountryPreselections" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="PortSelCountryPreselections" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IPortSelCountryPreselections? other)
            => other is not null && CountryName == other.CountryName
                        && StandardSupplySystem == other.StandardSupplySystem
                        && LowestSupplyVoltage == other.LowestSupplyVoltage
                        && Certificates == other.Certificates;

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode() // NOSONAR CA1307 -> because of .net framework
                            => HashCode.Combine(CountryName, StandardSupplySystem, LowestSupplyVoltage, Certificates);

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public IPortSelCountryPreselections Clone()
            => new PortSelCountryPreselections(CountryName!, StandardSupplySystem!,
                                               LowestSupplyVoltage, Certificates!);
    }
    #endregion  
}
