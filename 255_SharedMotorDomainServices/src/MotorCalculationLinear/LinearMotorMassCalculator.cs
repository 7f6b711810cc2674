/*
 * Computes the masses of a linear motor's primary section and its secondary sections from product
 * data given at construction, and returns both together. The primary mass includes the precision
 * cooler mass only when a cooler is needed. The secondary mass is one section's mass times a whole
 * section count, plus an extension section's mass when the configured count is fractional.
 */
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;

namespace Shared.Motor.DomainServices.MotorCalculationLinear
{
    public class LinearMotorMassCalculator
    {
        private readonly bool _precisionCoolerNeeded;
        private readonly double _secondarySectionCount;
        private readonly LinearMotorPrimaryBasicData? _primaryProduct;
        private readonly LinearMotorWaterCoolingData? _waterCoolingData;
        private readonly LinearMotorSecondaryData? _secondaryProduct;
        private readonly LinearMotorSecondaryData? _secondaryExtProduct;

        /// <summary>
        /// The parameters are non-nullable but the fields are nullable, and each calculation treats
        /// a null product as contributing zero mass.
        /// </summary>
        public LinearMotorMassCalculator(bool precisionCoolerNeeded, double secondarySectionCount,
            LinearMotorPrimaryBasicData primarySectionProductData, LinearMotorWaterCoolingData waterCoolingData,
            LinearMotorSecondaryData secondarySectionProductData, LinearMotorSecondaryData secondaryExtProduct)
        {
            _precisionCoolerNeeded = precisionCoolerNeeded;
            _secondarySectionCount = secondarySectionCount;
            _primaryProduct = primarySectionProductData;
            _waterCoolingData = waterCoolingData;
            _secondaryProduct = secondarySectionProductData;
            _secondaryExtProduct = secondaryExtProduct;
        }

        public LinearMotorMasses CalculateMasses()
        {
            return new LinearMotorMasses(CalculateMassPrimarySection(), CalculateMassSecondarySections());
        }

        internal double CalculateMassPrimarySection()
        {
            if (_primaryProduct == null)
            {
                return 0;
            }
            double massPrimarySection = _primaryProduct.Mass;
            if (_precisionCoolerNeeded)
            {
                // Missing cooling data adds nothing rather than failing.
                massPrimarySection += _waterCoolingData?.MassPrecisionCooler ?? 0;
            }
            return massPrimarySection;
        }

        internal double CalculateMassSecondarySections()
        {
            // Without a secondary product the whole secondary mass is zero, even if an extension
            // product is present.
            if (_secondaryProduct == null)
            {
                return 0;
            }

            double massSecondarySection = 0;
            double massOfSecondarySection = GetSecondaryMass(_secondaryProduct);
            (int secondarySectionCountAsInt, bool isExtensionRequired) = GetNumberSecondarySectionsFromDouble(_secondarySectionCount);
            if (isExtensionRequired)
            {
                // The extension contributes one section's mass from its own product data, not from
                // the regular secondary product.
                massSecondarySection += GetSecondaryMass(_secondaryExtProduct);
            }
            massSecondarySection += massOfSecondarySection * secondarySectionCountAsInt;
            return massSecondarySection;
        }

        internal static double GetSecondaryMass(LinearMotorSecondaryData? secondaryProduct)
        {
            if (secondaryProduct == null)
            {
                return 0;
            }
            return secondaryProduct.Mass;
        }

        internal static (int, bool) GetNumberSecondarySectionsFromDouble(double secondarySectionCount)
        {
            // A count equal to zero, by the significance comparison, means no sections and no
            // extension.
            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(secondarySectionCount, 0.0))
            {
                return (0, false);
            }
            // This is true for any count with a fractional part, because count * 10 is a multiple
            // of 10 only for whole numbers. For example, 4.5 gives 45 % 10 = 5, while 3.0 gives 0.
            bool requireExtension = secondarySectionCount * 10 % 10 != 0;
            // Fractional counts drop 1.5 before rounding, so 4.5 gives 3 full sections plus the
            // extension. A whole count such as 3.0 gives 3 sections and no extension.
            return ((int)Math.Round(requireExtension ? secondarySectionCount - 1.5 : secondarySectionCount), requireExtension);
        }
    }
}
