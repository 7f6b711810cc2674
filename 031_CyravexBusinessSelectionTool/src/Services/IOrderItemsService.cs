using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods to work with orderItems.
    /// </summary>
    public interface IOrderItemsService
    {
        /// <summary>
        /// Creates and returns a string, which contains all orderItems in commercial mall format.
        /// </summary>
        /// <param name="orderItems">The order items.</param>
        /// <returns></returns>
        string CreateOrderAsCommercialCa01(IEnumerable<OrderItem> orderItems);

        /// <summary>
        /// Creates and returns a string, which contains all orderItems in commercial mall format.
        /// </summary>
        /// <param name="orderItems">The order items.</param>
        /// <returns></returns>
        string CreateOrderAsCommercialMall(IEnumerable<OrderItem> orderItems);

        /// <summary>
        /// Integrates the list of given orderItems in case of no special flag.
        /// </summary>
        /// <param name="orderItems">The order items.</param>
        /// <param name="multiplier"></param>
        /// <param name="optimized"></param>
        /// <returns>
        /// A list of orderItems, which should be ordered.
        /// </returns>
        List<OrderItem> IntegrateOrderItems(List<OrderItem> orderItems, int multiplier = 1, bool optimized = true);

        /// <summary>
        /// Sorts the given orderItems by component, unit, module and rack.
        /// </summary>
        /// <param name="orderItems">The orderitems, which should be sorted.</param>
        /// <returns>The sorted orderItems.</returns>
        IEnumerable<OrderItem> SortOrderItemsByMlfb(List<OrderItem> orderItems);

        /// <summary>
        /// Sortes the given orderItems by mlfb reversed.
        /// </summary>
        /// <param name="orderItems">The orderitems, which should be sorted.</param>
        /// <returns></returns>
        IEnumerable<OrderItem> SortOrderItemsByMlfbReversed(List<OrderItem> orderItems);
        /// <summary>
        /// Retrieves the information from identifiables recursively about their order items and creates a search result from model properties. The identifiables must represent lowlevel devices to utilize every information property.
        /// Including child devices!
        /// </summary>
        /// <param name="solutionGraph"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        IEnumerable<OrderItem> GetAllOrderItems(ISolutionGraph solutionGraph, Identifiable parent = null);
    }
}
