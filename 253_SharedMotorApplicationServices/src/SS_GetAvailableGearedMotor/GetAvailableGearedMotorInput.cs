/*
 * Carries the inputs for finding geared motor alternatives as one immutable value. The constructor
 * stores six references without checking them, so any member may be null. Clone rebuilds the
 * object from clones of the product data id, dimensioning specifications, portfolio settings,
 * converter data and axis data, keeps null members null, and passes StandardSupplySystem through
 * unchanged. Equals and GetHashCode give value semantics over all six members, so two separately
 * built inputs with equal members compare equal and hash alike.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using System;

namespace Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor
{
    ///<summary>
    /// Input object to calculate settings for the Advanced selection of geared motor systems.
    ///</summary>
    public class GetAvailableGearedMotorInput : EqualityComparerBase<GetAvailableGearedMotorInput>, ICloneable<GetAvailableGearedMotorInput>
    {
        #region Public API

        /// <summary>
        /// The parameter order here is the order in which Clone passes its copies, so a new
        /// parameter must be added in both places at the same position.
        /// </summary>
        public GetAvailableGearedMotorInput(MotorProductDataId motorProductDataId, GearedDimensioningSpecifications dimensioningSpecifications,
            MotorPortfolioSelectionSettings motorPortfolioSettings, StandardSupplySystem standardSupplySystem,
            IConverterDataProvider converterDataProvider, IAxisDataForMotors axisDataForMotors)
        {            
            MotorProductDataId = motorProductDataId;
            DimensioningSpecifications = dimensioningSpecifications;
            MotorPortfolioSettings = motorPortfolioSettings;
            StandardSupplySystem = standardSupplySystem;
            ConverterDataProvider = converterDataProvider;
            AxisDataForMotors = axisDataForMotors;
        }

        /// <summary>
        /// Current motor identifier
        /// </summary>
        public MotorProductDataId MotorProductDataId { get; }

        /// <summary>
        /// Dimensioning specifications.
        /// </summary>
        public GearedDimensioningSpecifications DimensioningSpecifications { get; }

        /// <summary>
        /// Wrapper for settings that are specified on main dialog and specific dialogs for 1DL simple selection.
        /// </summary>
        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        /// <summary>
        /// Standard supply system for geared motor.
        /// </summary>
        public StandardSupplySystem StandardSupplySystem { get; }
        /// <summary>
        /// Current converter data.
        /// </summary>
        public IConverterDataProvider ConverterDataProvider { get; }


        /// <summary>
        /// Axis-values required for calculations.
        /// </summary>
        public IAxisDataForMotors AxisDataForMotors { get; }

        //--------------------------------Iclonable---------------------------------

        public GetAvailableGearedMotorInput Clone() => new(
          MotorProductDataId != null ? (MotorProductDataId)MotorProductDataId.Clone() : null,
          DimensioningSpecifications != null ? DimensioningSpecifications.Clone() : null,
          MotorPortfolioSettings != null ? MotorPortfolioSettings.Clone() : null,
          StandardSupplySystem,
          ConverterDataProvider?.Clone(),
          AxisDataForMotors?.Clone());

      //----------------------------------- Equals -------------------------------------

        public override bool Equals(object obj)
        {
            // The same reference counts as equal without comparing members.
            if (ReferenceEquals(this, obj))
            {
              return true;
            }

            // The type pattern fails for null and for any other type, so both return false and
            // other is non-null below.
            if (!(obj is GetAvailableGearedMotorInput other))
            {
                return false;
            }

            // EqualityComparer<T>.Default treats two nulls as equal and one null as unequal, and
            // otherwise calls the member's own Equals; the same holds for the comparisons that
            // follow.
            if (!System.Collections.Generic.EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, other.MotorProductDataId))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(DimensioningSpecifications, other.DimensioningSpecifications))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, other.MotorPortfolioSettings))
            {
                return false;
            }

            // StandardSupplySystem is compared with the != operator rather than through a
            // comparer, unlike the other members.
            if (StandardSupplySystem != other.StandardSupplySystem)
            {
                return false;
            }

            // Interface members use the default comparer of the interface type, so the outcome
            // depends on the Equals of whatever implementation is stored.
            if (!System.Collections.Generic.EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, other.AxisDataForMotors))
            {
                return false;
            }

            // Reached only when all six members matched.
            return true;
        }

        /// <summary>
        /// Combines the same six members that Equals checks, so equal inputs hash alike as long as
        /// each member's GetHashCode agrees with its Equals; a null member contributes 0, whether
        /// it goes through HashCode.Combine or through the explicit default comparer.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
            MotorProductDataId,
            DimensioningSpecifications,
            MotorPortfolioSettings,
            StandardSupplySystem,
            System.Collections.Generic.EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider),
            System.Collections.Generic.EqualityComparer<IAxisDataForMotors>.Default.GetHashCode(AxisDataForMotors));

        //------------------------------ End: Equals -------------------------------------

        #endregion
    }

}
