using System.Collections.Generic;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Holds the order that is configured.
    /// </summary>
    public interface IOrderNumbers
    {
        /// <summary>
        /// The full order number which is configured/found.
        /// </summary>
        string PrimaryOrderNumber { get; }

        /// <summary>
        /// A list accessoires/packages/kits which is installed with the order number
        /// </summary>
        List<IOrderNumberWithQuantity> SecondaryOrderNumbers { get; }

        /// <summary>
        /// Order Number of the base type
        /// </summary>
        string BaseTypeOrderNumber { get; }


        /// <summary>
        /// Creates a clone of the given order numbers.
        /// </summary>
        IOrderNumbers Clone();

        /// <summary>
        /// Returns true if the given order numbers are equal to this one.
        /// </summary>
        bool Equals(IOrderNumbers other);
    }
}
