/*
 * Holds the set of change requests that can be applied to an axis portfolio, each modeled as an
 * immutable sealed record deriving from PortfolioTransform and carrying only the new values.
 * Records give value-based equality over their positional members and the base type's members, so
 * two requests with the same values compare equal. Every record overrides ToString and
 * PrintMembers to print "TypeName { Member = value, ... }", calling the base PrintMembers first
 * and inserting ", " only when the base reported output. The two records that carry a gearbox
 * declare copy constructors that pass it through CloneSafe instead of copying the reference.
 */
namespace Shared.Axis.DomainModel.Transformation.Descriptors;

#region using directives

using Common.DomainModel;
using Common.DomainModel.Commons;
using Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

#endregion using directives

/// <summary>
/// Several types of <see cref="IPortfolioTransform"/> as a single type in order to be able to "nest" them and "inherit" equality implementations.
/// </summary>
public static class PortfolioTransforms
{
    /// <summary>
    /// Defines the behavior for changing the AlmRegulationMode of an AxisPortfolio
    /// </summary>
    public sealed record ChangeAlmRegulationMode(AlmRegulationMode RegulationMode) : PortfolioTransform
    {
        /// <summary>
        /// Builds the text from nameof, so renaming the type keeps the output in step; for a
        /// regulation mode value M and a base that prints nothing, the result is
        /// "ChangeAlmRegulationMode { RegulationMode = M }".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeAlmRegulationMode)} {{ ");
            // PrintMembers in this record returns true on every path, so the separating space
            // before the closing brace is always added.
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        /// <summary>
        /// Calls the PortfolioTransform implementation first so base members print ahead of this
        /// record's; the comma is added only when the base reports it wrote something, which avoids
        /// a leading ", ".
        /// </summary>
        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Returning true afterwards tells ToString that at least one member was written.
            builder.Append($"{nameof(RegulationMode)} = {RegulationMode.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the ambient temperature of an AxisPortfolio
    /// </summary>
    public sealed record ChangeAmbientTemperature(
        bool IsCombined,
        int Temperature4Motor,
        int Temperature4FrequencyConverter,
        SZDouble? DefaultCoolantTemperature)
        : PortfolioTransform
    {
        /// <summary>
        /// Worked example with a base that prints nothing: IsCombined true, 40 and 45, and a
        /// coolant value C give "ChangeAmbientTemperature { IsCombined = True, Temperature4Motor =
        /// 40, Temperature4FrequencyConverter = 45, DefaultCoolantTemperature = C }".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeAmbientTemperature)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            // Base members come first; the comma is written only if the base produced output.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Members follow declaration order, and each append except the last ends with ", ", so
            // no trailing separator remains; bool.ToString writes "True" or "False".
            builder.Append($"{nameof(IsCombined)} = {IsCombined.ToString()}, ");
            builder.Append($"{nameof(Temperature4Motor)} = {Temperature4Motor.ToString()}, ");
            builder.Append($"{nameof(Temperature4FrequencyConverter)} = {Temperature4FrequencyConverter.ToString()}, ");
            // The last member carries no separator because ToString appends the closing " }"
            // itself.
            builder.Append($"{nameof(DefaultCoolantTemperature)} = {DefaultCoolantTemperature.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the coolant temperature of an AxisPortfolio
    /// </summary>
    public sealed record ChangeCoolantTemperature(SZDouble? CoolantTemperature) : PortfolioTransform
    {
        /// <summary>
        /// Produces "ChangeCoolantTemperature { CoolantTemperature = ... }" using the same ToString
        /// and PrintMembers pairing as the other records in this class.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeCoolantTemperature)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            // Keeps base output and this record's single member separated by exactly one ", ".
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            builder.Append($"{nameof(CoolantTemperature)} = {CoolantTemperature.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the coolant temperature selection of an AxisPortfolio
    /// </summary>
    public sealed record ChangeCoolantTemperatureSelection(
        CoolantTemperatureSelection CoolantTemperatureSelection,
        SZDouble? DefaultCoolantTemperature)
        : PortfolioTransform
    {
        /// <summary>
        /// Equality covers both the selection and the default coolant temperature, so two requests
        /// with the same selection but different defaults are not equal.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeCoolantTemperatureSelection)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The selection is written first with a trailing ", ", and the default coolant
            // temperature follows as the last member.
            builder.Append($"{nameof(CoolantTemperatureSelection)} = {CoolantTemperatureSelection.ToString()}, ");
            builder.Append($"{nameof(DefaultCoolantTemperature)} = {DefaultCoolantTemperature.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Carries a country id together with the same four supply values that ChangeSupplySystem
    /// carries; record equality compares all five members plus the base members.
    /// </summary>
    public sealed record ChangeCountryPreSelection(
        string CountryId,
        SZDouble StandardVoltageOfSupplySystem,
        SZDouble PermanentlyDivergentSupplyVoltage,
        int Frequency,
        int Phases)
        : PortfolioTransform
    {
        /// <summary>
        /// Same shape as the other ToString overrides: the type name, " { ", the members, then "
        /// }".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeCountryPreSelection)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            // A base that prints nothing leaves the output starting directly with CountryId.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // CountryId is interpolated without ToString, so a null id shows as "CountryId = , "
            // instead of throwing.
            builder.Append($"{nameof(CountryId)} = {CountryId}, ");
            // The voltages are formatted with the value type's own ToString, so their text depends
            // on that implementation.
            builder
                .Append($"{nameof(StandardVoltageOfSupplySystem)} = {StandardVoltageOfSupplySystem.ToString()}, ");
            builder
                .Append(
                    $"{nameof(PermanentlyDivergentSupplyVoltage)} = {PermanentlyDivergentSupplyVoltage.ToString()}, ");
            // int.ToString formats frequency and phase count, so for example 50 and 3 print as
            // "Frequency = 50, Phases = 3".
            builder.Append($"{nameof(Frequency)} = {Frequency.ToString()}, ");
            builder.Append($"{nameof(Phases)} = {Phases.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the explosion protection dust of an AxisPortfolio
    /// </summary>
    public sealed record ChangeExplosionProtectionDust(
        ExplosionProtectionDustPortfolio Protection)
        : PortfolioTransform
    {
        /// <summary>
        /// Returns "ChangeExplosionProtectionDust { Protection = ... }", where Protection is
        /// formatted by its own ToString.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeExplosionProtectionDust)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Protection.ToString is called directly on the member.
            builder.Append($"{nameof(Protection)} = {Protection.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the explosion protection gas of an AxisPortfolio
    /// </summary>
    public sealed record ChangeExplosionProtectionGas(
        ExplosionProtectionGasPortfolio Protection)
        : PortfolioTransform
    {
        /// <summary>
        /// Mirrors the dust record with a different protection type; record equality also checks
        /// the runtime type, so a gas request never equals a dust request.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeExplosionProtectionGas)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Prints the gas protection value through its own ToString.
            builder.Append($"{nameof(Protection)} = {Protection.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the extra low voltage axis drive type of an AxisPortfolio
    /// </summary>
    public sealed record ChangeExtraLowVoltageAxisDriveType(
        AxisDriveType DriveType)
        : PortfolioTransform
    {
        /// <summary>
        /// Produces "ChangeExtraLowVoltageAxisDriveType { DriveType = ... }" with the drive type as
        /// its only member.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeExtraLowVoltageAxisDriveType)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The only member is written with no separator after it, since ToString supplies the
            // closing brace.
            builder.Append($"{nameof(DriveType)} = {DriveType.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Carries one fieldbus value; equality and printing come from the record machinery plus the
    /// overrides below.
    /// </summary>
    public sealed record ChangeFieldBus(TechnologyFieldbus TechnologyFieldBus) : PortfolioTransform
    {
        /// <summary>
        /// The header text uses nameof(ChangeFieldBus), so the printed name matches the record
        /// name.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeFieldBus)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The printed label is the member name TechnologyFieldBus, as returned by nameof.
            builder.Append($"{nameof(TechnologyFieldBus)} = {TechnologyFieldBus.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the GearboxPortfolio of an AxisPortfolio
    /// </summary>
    public sealed record ChangeGearboxPortfolio(
        GearboxPortfolio Gearbox)
        : PortfolioTransform
    {
        /// <summary>
        /// Declaring this copy constructor replaces the one records synthesize, so `with`
        /// expressions go through it; the base part is copied by base(other), and the gearbox is
        /// passed through CloneSafe instead of having its reference copied.
        /// </summary>
        public ChangeGearboxPortfolio(ChangeGearboxPortfolio other)
            : base(other)
        {
            // When other is null, Gearbox is left null and the null-forgiving operator silences
            // the nullable warning on this non-nullable member.
            this.Gearbox = other is not null ? other.Gearbox.CloneSafe() : null!;
        }

        /// <summary>
        /// Formats as "ChangeGearboxPortfolio { Gearbox = ... }" when the base adds no members.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeGearboxPortfolio)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Gearbox is interpolated without an explicit ToString, so a null gearbox prints as
            // empty text instead of throwing.
            builder.Append($"{nameof(Gearbox)} = {Gearbox}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the installation altitude of an AxisPortfolio.
    /// </summary>
    public sealed record ChangeInstallationAltitude(
        bool IsCombined,
        int Altitude4Motor,
        int Altitude4FrequencyConverter)
        : PortfolioTransform
    {
        /// <summary>
        /// Example with a base that prints nothing: IsCombined false, 1000 and 2000 give
        /// "ChangeInstallationAltitude { IsCombined = False, Altitude4Motor = 1000,
        /// Altitude4FrequencyConverter = 2000 }".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeInstallationAltitude)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The three members print in declaration order, and only the last omits the trailing
            // ", ".
            builder.Append($"{nameof(IsCombined)} = {IsCombined.ToString()}, ");
            builder.Append($"{nameof(Altitude4Motor)} = {Altitude4Motor.ToString()}, ");
            builder.Append($"{nameof(Altitude4FrequencyConverter)} = {Altitude4FrequencyConverter.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the installation combination of an AxisPortfolio.
    /// </summary>
    public sealed record ChangeInstallationMotorGearbox(
        AxisDriveType AxisDriveType,
        LineModule LineModule,
        PortfolioInstallation Installation,
        PortfolioFcMounting Mounting,
        MotorSolution MotorSolution,
        GearboxPortfolio Gearbox)
        : PortfolioTransform
    {
        /// <summary>
        /// Replaces the synthesized copy constructor so that `with` expressions clone the gearbox
        /// through CloneSafe; every other member is copied as it stands.
        /// </summary>
        public ChangeInstallationMotorGearbox(ChangeInstallationMotorGearbox other)
            : base(other)
        {
            // The right-hand defaults take effect when other is null: SingleAxis, Irrelevant,
            // CentralCabinetMounted, Irrelevant and MainsMotorAtConverter, in that order.
            this.AxisDriveType = other?.AxisDriveType ?? AxisDriveType.SingleAxis;
            this.LineModule = other?.LineModule ?? LineModule.Irrelevant;
            this.Installation = other?.Installation ?? PortfolioInstallation.CentralCabinetMounted;
            this.Mounting = other?.Mounting ?? PortfolioFcMounting.Irrelevant;
            this.MotorSolution = other?.MotorSolution ?? MotorSolution.MainsMotorAtConverter;
            // Gearbox has no default; with a null source it stays null, while a non-null source
            // gets its gearbox passed through CloneSafe.
            this.Gearbox = other is not null ? other.Gearbox.CloneSafe() : null!;
        }

        public override string ToString()
        {
            // Same pattern as the other records, with six members printed inside the braces.
            var builder = new System.Text.StringBuilder($"{nameof(ChangeInstallationMotorGearbox)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The members print in declaration order, each followed by ", " except Gearbox, which
            // comes last.
            builder.Append($"{nameof(AxisDriveType)} = {AxisDriveType.ToString()}, ");
            builder.Append($"{nameof(LineModule)} = {LineModule.ToString()}, ");
            builder.Append($"{nameof(Installation)} = {Installation.ToString()}, ");
            builder.Append($"{nameof(Mounting)} = {Mounting.ToString()}, ");
            builder.Append($"{nameof(MotorSolution)} = {MotorSolution.ToString()}, ");
            // Interpolating Gearbox directly means a null gearbox prints as an empty value.
            builder.Append($"{nameof(Gearbox)} = {Gearbox}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the motion control of an AxisPortfolio
    /// </summary>
    public sealed record ChangeMotionControl(
        TechnologyMotionControl TechnologyMotionControl)
        : PortfolioTransform
    {
        /// <summary>
        /// Produces "ChangeMotionControl { TechnologyMotionControl = ... }" when the base prints
        /// nothing.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeMotionControl)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The single member is formatted through its own ToString.
            builder.Append($"{nameof(TechnologyMotionControl)} = {TechnologyMotionControl.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the numerical control type of an AxisPortfolio
    /// </summary>
    public sealed record ChangeNumericalControlType(
        TechnologyNumericalControlType TechnologyNumericalControlType)
        : PortfolioTransform
    {
        /// <summary>
        /// Formats the numerical control type using the shared ToString and PrintMembers pattern.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeNumericalControlType)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Label and value come from the one positional member; no separator follows it.
            builder.Append($"{nameof(TechnologyNumericalControlType)} = {TechnologyNumericalControlType.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the PermanentlyDivergentSupplyVoltage of an AxisPortfolio
    /// </summary>
    public sealed record ChangePermanentlyDivergentSupplyVoltage(
        SZDouble PermanentlyDivergentSupplyVoltage)
        : PortfolioTransform
    {
        /// <summary>
        /// Carries only the divergent supply voltage, which is one of the four values that
        /// ChangeSupplySystem and ChangeCountryPreSelection carry together.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangePermanentlyDivergentSupplyVoltage)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The voltage's own ToString decides how the number and any unit appear.
            builder
                .Append($"{nameof(PermanentlyDivergentSupplyVoltage)} = {PermanentlyDivergentSupplyVoltage.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the ProductCertificates of an AxisPortfolio
    /// </summary>
    public sealed record ChangeProductCertificates(
        ProductCertificates ProductCertificates)
        : PortfolioTransform
    {
        /// <summary>
        /// Produces "ChangeProductCertificates { ProductCertificates = ... }" when the base adds
        /// nothing.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeProductCertificates)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The certificates value is formatted through its own ToString.
            builder.Append($"{nameof(ProductCertificates)} = {ProductCertificates.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the regenerative brake of an AxisPortfolio
    /// </summary>
    public sealed record ChangeRegenerativeBrake(
        TechnologyRegenerativeBrake TechnologyRegenerativeBrake)
        : PortfolioTransform
    {
        /// <summary>
        /// Formats the regenerative brake setting with the shared ToString and PrintMembers
        /// pattern.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeRegenerativeBrake)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Writes the single member with no trailing separator.
            builder.Append($"{nameof(TechnologyRegenerativeBrake)} = {TechnologyRegenerativeBrake.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the safety functions of an AxisPortfolio
    /// </summary>
    public sealed record ChangeSafetyFunctions(
        SafetyFunctions SafetyFunctions,
        SafetyActualValueSensing SelectedSafetyActualValueSensing,
        SILLevel SafetyIntegrityLevel)
        : PortfolioTransform
    {
        /// <summary>
        /// Output lists the safety functions, the selected actual value sensing and the safety
        /// integrity level, in that order.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeSafetyFunctions)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Each of the first two members ends with ", " so the three values stay separated.
            builder.Append($"{nameof(SafetyFunctions)} = {SafetyFunctions.ToString()}, ");
            builder
                .Append($"{nameof(SelectedSafetyActualValueSensing)} = {SelectedSafetyActualValueSensing.ToString()}, ");
            // The integrity level is the last member and carries no separator.
            builder.Append($"{nameof(SafetyIntegrityLevel)} = {SafetyIntegrityLevel.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the short-term fluctuation selection switch of an AxisPortfolio
    /// </summary>
    public sealed record ChangeShortTermFluctuationEnabled(
        bool IsEnabled)
        : PortfolioTransform
    {
        /// <summary>
        /// Produces "ChangeShortTermFluctuationEnabled { IsEnabled = True }" or "... = False }"
        /// when the base prints nothing.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeShortTermFluctuationEnabled)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // bool.ToString writes the switch state as "True" or "False".
            builder.Append($"{nameof(IsEnabled)} = {IsEnabled.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the short-term fluctuation percent value of an AxisPortfolio
    /// </summary>
    public sealed record ChangeShortTermFluctuationPercent(
        int Percent)
        : PortfolioTransform
    {
        /// <summary>
        /// Example: Percent 10 with a base that prints nothing gives
        /// "ChangeShortTermFluctuationPercent { Percent = 10 }".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeShortTermFluctuationPercent)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The value is printed as a plain integer with no percent sign.
            builder.Append($"{nameof(Percent)} = {Percent.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the speed control of an AxisPortfolio
    /// </summary>
    public sealed record ChangeSpeedControl(
        TechnologySpeedControlMode TechnologySpeedControlMode)
        : PortfolioTransform
    {
        /// <summary>
        /// Formats the speed control mode with the shared ToString and PrintMembers pattern.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeSpeedControl)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // The single member is written through its own ToString.
            builder.Append($"{nameof(TechnologySpeedControlMode)} = {TechnologySpeedControlMode.ToString()}");

            return true;
        }
    }

    /// <summary>
    /// Defines the behavior for changing the supply system of an AxisPortfolio
    /// </summary>
    public sealed record ChangeSupplySystem(
        SZDouble StandardVoltageOfSupplySystem,
        SZDouble PermanentlyDivergentSupplyVoltage,
        int Frequency,
        int Phases)
        : PortfolioTransform
    {
        /// <summary>
        /// Prints the same four supply members as ChangeCountryPreSelection in the same order,
        /// without the country id.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder($"{nameof(ChangeSupplySystem)} {{ ");
            if (this.PrintMembers(builder))
            {
                builder.Append(' ');
            }

            return builder.Append('}').ToString();
        }

        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            // Both voltages are written first, each followed by ", ", through the value type's own
            // ToString.
            builder
                .Append($"{nameof(StandardVoltageOfSupplySystem)} = {StandardVoltageOfSupplySystem.ToString()}, ");
            builder
                .Append(
                    $"{nameof(PermanentlyDivergentSupplyVoltage)} = {PermanentlyDivergentSupplyVoltage.ToString()}, ");
            // Frequency and Phases close the list, and only Phases omits the separator.
            builder.Append($"{nameof(Frequency)} = {Frequency.ToString()}, ");
            builder.Append($"{nameof(Phases)} = {Phases.ToString()}");

            return true;
        }
    }
}
