/*
 * Bundles everything an adapter geared motor search by order number needs: order-number inputs,
 * portfolio and dimensioning settings, separate config input builders for gearbox and motor, a
 * culture, converter data and axis data. It is read-only after construction. Clone builds a copy
 * from clones of each member, and Equals and GetHashCode use all eight members, so two inputs
 * count as the same request only when every member matches.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber
{
    public class FindAdapterGearedMotorByOrderNumberInput : EqualityComparerBase<FindAdapterGearedMotorByOrderNumberInput>, ICloneable<FindAdapterGearedMotorByOrderNumberInput>
    {
        /// <summary>
        /// Arguments are stored without null checks; Clone, Equals and GetHashCode all tolerate
        /// null members, so a partially filled input is a usable state.
        /// </summary>
        public FindAdapterGearedMotorByOrderNumberInput(OrderNumberInputs4Search orderNumberInputs,
            MotorPortfolioSelectionSettings portfolioSettings,
            GearedDimensioningSpecifications dimSpecs,
            IConfigInputBuilder configInputBuilder4Gearbox,
            IConfigInputBuilder configInputBuilder4Motor,
            CultureInfo cultureInfo,
            IConverterDataProvider converterDataProvider, IAxisDataForMotors axisDataForMotors)
        {
            OrderNumberInputs = orderNumberInputs;
            PortfolioSettings = portfolioSettings;
            DimSpecs = dimSpecs;
            ConfigInputBuilder4Gearbox = configInputBuilder4Gearbox;
            ConfigInputBuilder4Motor = configInputBuilder4Motor;
            CultureInfo = cultureInfo;
            ConverterDataProvider = converterDataProvider;
            AxisDataForMotors = axisDataForMotors;
        }

        public OrderNumberInputs4Search OrderNumberInputs { get; }

        public MotorPortfolioSelectionSettings PortfolioSettings { get; }

        public GearedDimensioningSpecifications DimSpecs { get; }

        public IConverterDataProvider ConverterDataProvider { get; }
        public IAxisDataForMotors AxisDataForMotors { get; }

        public IConfigInputBuilder ConfigInputBuilder4Gearbox { get; }

        public IConfigInputBuilder ConfigInputBuilder4Motor { get; }

        public CultureInfo CultureInfo { get; }

        public FindAdapterGearedMotorByOrderNumberInput Clone()
        {
            // CultureInfo.Clone returns object, so the result is cast back with as; checking for
            // null first keeps a missing culture null instead of throwing.
            var cultureInfo = CultureInfo == null ? null : CultureInfo.Clone() as CultureInfo;

            // Every other member is copied through its own Clone, and the ?. operator passes a
            // null member through as null.
            return new FindAdapterGearedMotorByOrderNumberInput(
                OrderNumberInputs?.Clone(),
                PortfolioSettings?.Clone(),
                DimSpecs?.Clone(),
                ConfigInputBuilder4Gearbox?.Clone(),
                ConfigInputBuilder4Motor?.Clone(),
                cultureInfo,
                ConverterDataProvider?.Clone(),
                AxisDataForMotors?.Clone());
        }

        /// <summary>
        /// Checks identity first, then rejects null or objects of another type, then compares
        /// members in declaration order and returns false at the first mismatch.
        /// </summary>
        public override bool Equals(object obj)
         {
             if (this == obj) return true;

             var other = obj as FindAdapterGearedMotorByOrderNumberInput;
             if (other == null) return false;

             if (!EqualityComparer<OrderNumberInputs4Search>.Default.Equals(OrderNumberInputs, other.OrderNumberInputs)) return false;
             if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(PortfolioSettings, other.PortfolioSettings)) return false;
             if (!EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(DimSpecs, other.DimSpecs)) return false;
             if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder4Gearbox, other.ConfigInputBuilder4Gearbox)) return false;
             if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder4Motor, other.ConfigInputBuilder4Motor)) return false;
             // The XOR is true when exactly one culture is null, for example when this has a
             // culture and other has none, which returns false; when both are null the following
             // line is skipped and the cultures count as equal.
             if (this.CultureInfo == null ^ other.CultureInfo == null) return false;
             if (this.CultureInfo != null && !this.CultureInfo.Equals(other.CultureInfo)) return false;
             if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider)) return false;
             if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, other.AxisDataForMotors)) return false;
             return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine takes at most eight values, exactly the member count here; a null
            // member contributes zero, so inputs with equal members and the same nulls hash alike.
            return HashCode.Combine(
                OrderNumberInputs?.GetHashCode(),
                PortfolioSettings,
                DimSpecs,
                ConfigInputBuilder4Gearbox,
                ConfigInputBuilder4Motor,
                CultureInfo,
                EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider),
                EqualityComparer<IAxisDataForMotors>.Default.GetHashCode(AxisDataForMotors));
        }
    }
}
