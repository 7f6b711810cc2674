/*
 * Bundles a linear motor's primary product data with a standard and an extension secondary data
 * record. All three are get-only and set once by the constructor, with no equality override.
 */
namespace Shared.Motor.DomainModel.ProductDataLinear
{
    public class LinearMotorPrimaryAndSecondaryProductData
    {
        public LinearMotorProductData Primary { get; }

        public LinearMotorSecondaryData SecondaryStandard { get; }

        public LinearMotorSecondaryData SecondaryExtension { get; }

        /// <summary>
        /// Arguments are stored as given, and any of them may be null.
        /// </summary>
        public LinearMotorPrimaryAndSecondaryProductData(LinearMotorProductData primary, LinearMotorSecondaryData secondaryStandard, LinearMotorSecondaryData secondaryExtension)
        {
            Primary = primary;
            SecondaryStandard = secondaryStandard;
            SecondaryExtension = secondaryExtension;
        }
    }
}
