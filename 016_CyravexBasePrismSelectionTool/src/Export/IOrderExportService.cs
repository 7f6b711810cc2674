using System.Collections.Generic;
using System.Data;
using System.IO;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.Export
{
    /// <summary>
    /// Order list export as CommercialMall and CSV.
    /// </summary>
    public interface IOrderExportService
    {
        /// <summary>
        /// Exports an order as CommercialMall file to the windows temp folder and opens it 
        /// </summary>
        void CreateOrderAsCommercialMall(IEnumerable<OrderItem> orderItems, int multiplier = 1, bool optimized = true);

        /// <summary>
        /// Creates an order as CommercialMall file as a stream 
        /// </summary>
        Stream CreateOrderAsCommercialMallStream(IEnumerable<OrderItem> orderItems, int multiplier = 1, bool optimized = true);

        /// <summary>
        /// Creates an order dictionary out of an order list
        /// </summary>
        /// <param name="orderItems">OrderItems to convert</param>
        /// <param name="multiplier">the amount multiplier</param>
        /// <param name="optimized">True if it should be optimized</param>
        Dictionary<string, int> CreateOrderDictionary(IEnumerable<OrderItem> orderItems, int multiplier = 1, bool optimized = true);

        /// <summary>
        /// Exports an order as csv file 
        /// </summary>
        void CreateOrderAsCsvFile(List<KeyValuePair<string, List<OrderItem>>> orderItems, string fileName, string grouping, bool openFile = true);

        /// <summary>
        /// Creates an order as csv stream out of an order list
        /// </summary>
        Stream CreateOrderAsCsvStream(List<KeyValuePair<string, List<OrderItem>>> orderItems, string grouping);

        /// <summary>
        /// Creates an order data table out of an order list
        /// </summary>
        DataTable CreateOrderAsDataTable(List<KeyValuePair<string, List<OrderItem>>> orderItems, string grouping);
    }
}
