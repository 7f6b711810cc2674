using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2
{
    /// <summary>
    /// Provides functionality to filter a collection of product codes based on their contactor type.
    /// </summary>
    /// <remarks>ContactorTypeFilter is used to exclude product codes corresponding to coupling contactors
    /// when power contactors are present in the input. This enables workflows where only power contactors are of
    /// interest, and coupling contactors should be filtered out if any power contactors exist. The filter relies on
    /// product details retrieved via the specified product service.</remarks>
    internal class ContactorTypeFilter
    {
        /// <summary>
        /// Specifies the types of contactors that can be used to distinguish between different electrical switching
        /// mechanisms.
        /// </summary>
        /// <remarks>Use this enumeration to indicate the classification of a contactor when configuring or
        /// interpreting electrical control systems. The available types allow for clear differentiation between power
        /// control and coupling/isolation applications.</remarks>
        private enum ContactorType
        {
            /// <summary>
            /// Represents a no value state.
            /// </summary>
            None,
            /// <summary>
            /// Contactor is used for switching and breaking electrical power.
            /// </summary>
            Power,
            /// <summary>
            /// Contactor is used for coupling and isolation instead of break power.
            /// </summary>
            Coupling,
        }

        /// <summary>
        /// This service is queried once per article on every check, and no result is cached.
        /// </summary>
        private readonly IProductService _productService;

        /// <summary>
        /// Initializes a new instance of the ContactorTypeFilter class using the specified product service.
        /// </summary>
        /// <param name="productService">The product service used to retrieve contactor type information for filtering operations. This parameter must
        /// not be null.</param>
        public ContactorTypeFilter(IProductService productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// Filters the specified collection of strings based on contactor type criteria, returning only items that match
        /// the filter's conditions.
        /// </summary>
        /// <remarks>If any item is a power contactor, only power contactors are returned; otherwise the
        /// input items are returned unchanged. The input collection is not modified.</remarks>
        /// <param name="input">The sequence of strings to be filtered according to contactor type criteria. Cannot be null.</param>
        /// <returns>An enumerable collection containing the elements of the input that meet the specified contactor type filter
        /// criteria.</returns>
        public IEnumerable<string> ApplyFilter(IEnumerable<string> input)
        {
            // Copying the input into a list lets it be read twice, once for the power check and
            // once for the result, without enumerating the caller's sequence again.
            var asList = input.ToList();
            // A single power contactor is enough to switch the whole result to power-only;
            // articles of type None are dropped along with the coupling ones.
            var anyPowerContactor = asList.Any(r => ContactorTypeOf(r) == ContactorType.Power);
            if (anyPowerContactor)
            {
                //remove all article number where an power contactor is selectable (coupling contactor is not selectable as long mechanically there is a restriction)
                return asList.Where(r => ContactorTypeOf(r) == ContactorType.Power);
            }
            // When there is no power contactor the list is returned unchanged, so coupling
            // articles and articles without a type both stay.
            return asList;
        }

        /// <summary>
        /// Determines the contactor type for the specified article number based on its product attributes.
        /// </summary>
        /// <param name="mlfb">The article number (MLFB) used to identify the product whose contactor type is to be determined.</param>
        /// <returns>A value indicating the contactor type associated with the specified product. Returns  <see
        /// cref="ContactorType.None"/> if the product attributes do not match any known contactor type.</returns>
        private ContactorType ContactorTypeOf(string mlfb)
        {
            // The attribute id is passed as written; the third argument is handed on to the
            // service unchanged.
            var attributes = _productService.GetPropertyValueById(mlfb, "PMD_ABJ175_001_000", true);
            // A missing attribute gives a null value, which falls through to None.
            var value = attributes?.AsString();
            // Matching is exact and case-sensitive on these German terms, so any other spelling or
            // language maps to None.
            return value switch
            {
                "Koppelschütz" => ContactorType.Coupling,
                "Leistungsschütz" => ContactorType.Power,
                _ => ContactorType.None,
            };
        }
    }
}
