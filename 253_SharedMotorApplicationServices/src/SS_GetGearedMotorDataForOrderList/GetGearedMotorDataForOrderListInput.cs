/*
 * Carries one request for geared motor order-list data: the motor and gearbox identifiers, the
 * dimensioning specifications, the converter data provider, the planetary flag and the motor
 * solution. The properties are set only in the constructor. Clone builds a copy with cloned parts,
 * and Equals and GetHashCode both use the same five properties, so instances can be compared and
 * hashed consistently.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList
{
    public class GetGearedMotorDataForOrderListInput : EqualityComparerBase<GetGearedMotorDataForOrderListInput>, Shared.Common.DomainModel.ICloneable<GetGearedMotorDataForOrderListInput>
    {
        /// <summary>
        /// No argument is checked here; the service job checks the identifier and both parts of the
        /// specifications before it uses them.
        /// </summary>
        public GetGearedMotorDataForOrderListInput(MotorProductDataId motorProductDataId, GearedDimensioningSpecifications motorDimensioningSpecifications, IConverterDataProvider converterDataProvider, bool isPlanetary, MotorSolution motorSolution)
        {
            MotorProductDataId = motorProductDataId;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            ConverterDataProvider = converterDataProvider;
            IsPlanetary = isPlanetary;
            MotorSolution = motorSolution;
        }

        public GearedDimensioningSpecifications MotorDimensioningSpecifications { get; }

        public MotorProductDataId MotorProductDataId { get; }

        public IConverterDataProvider ConverterDataProvider { get; }

        public bool IsPlanetary { get; }

        public MotorSolution MotorSolution { get; }

        /// <summary>
        /// Clones the product data identifier and the specifications when present and keeps null
        /// otherwise. The converter data provider is cloned through a null-conditional call, while
        /// the planetary flag and the motor solution are passed on as they are.
        /// </summary>
        public GetGearedMotorDataForOrderListInput Clone()
        {
            MotorProductDataId? motorProductDataId = null;
            if (MotorProductDataId != null)
            {
                // The as cast yields null if Clone returns an object that is not a
                // MotorProductDataId.
                motorProductDataId = MotorProductDataId.Clone() as MotorProductDataId;
            }
            GearedDimensioningSpecifications? motorDimensioningSpecifications = null;
            if (MotorDimensioningSpecifications != null)
            {
                motorDimensioningSpecifications = MotorDimensioningSpecifications.Clone();
            }
            return new GetGearedMotorDataForOrderListInput(motorProductDataId, motorDimensioningSpecifications, ConverterDataProvider?.Clone(), IsPlanetary, MotorSolution);
        }

        /// <summary>
        /// Each reference property is compared with its type's default equality comparer, so the
        /// outcome depends on how those types define Equals; the first mismatch returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetGearedMotorDataForOrderListInput input)
            {
                return false;
            }

            if (!EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, input.MotorDimensioningSpecifications))
            {
                return false;
            }

            if (IsPlanetary != input.IsPlanetary)
            {
                return false;
            }

            if (MotorSolution != input.MotorSolution)
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, input.ConverterDataProvider))
            {
                return false;
            }

            return EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, input.MotorProductDataId);
        }

        public override int GetHashCode()
        {
            // Uses the same five properties that Equals compares.
            return HashCode.Combine(MotorDimensioningSpecifications, IsPlanetary, MotorSolution, ConverterDataProvider, MotorProductDataId);
        }
    }
}
