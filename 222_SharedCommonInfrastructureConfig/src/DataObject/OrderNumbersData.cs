using System.Collections.Generic;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Common.Infrastructure.ConfigurationEngine.DataObject
{
    /// <summary>
    /// Holds every order number of one configuration, keyed by the id of its definition.
    /// </summary>
    public class OrderNumbersData : IOrderNumbersData
    {
        private readonly IDictionary<string, IOrderNumberData> _orderNumberMap = new Dictionary<string, IOrderNumberData>();
        private bool _editable = true;

        internal OrderNumbersData(IOrderNumberData primaryOrderNumber, string baseTypeOrderNumber, ConfigEngineDataDef configDef, int seriesId)
        {
            PrimaryOrderNumberId = configDef.PrimaryOrderNumber.Id;
            // PrimaryOrderNumberId is set first; it is what later picks the primary entry out of
            // the map.
            SetOrderNumber(primaryOrderNumber);
            BaseTypeOrderNumber = baseTypeOrderNumber;
            SeriesId = seriesId;
        }

        /// <summary>
        /// PrimaryOrderNumber is the id of the primary order number
        /// </summary>
        public string PrimaryOrderNumberId { get; }

        /// <summary>
        /// The base type order number of the configuration
        /// </summary>
        public string BaseTypeOrderNumber { get; }

        /// <summary>
        /// The Series id
        /// </summary>
        public int SeriesId { get; }

        /// <summary>
        /// Property if the orer numbers are editable
        /// </summary>
        public bool Editable
        {
            get => _editable;
            set
            {
                _editable = value;

                // Locking applies to entries already held; ones added later through SetOrderNumber
                // keep their own Editable state.
                foreach (var orderNumberData in _orderNumberMap.Values)
                {
                    orderNumberData.Editable = value;
                }
            }
        }

        /// <summary>
        /// Converts the <see cref="OrderNumberDef"/> to order number
        /// </summary>
        /// <returns><see cref="OrderNumbers"/></returns>
        public IOrderNumbers ConvertToOrderNumbers()
        {
            var primaryOrderNumber = string.Empty;
            var orderNumberWithQuantityList = new List<IOrderNumberWithQuantity>();
            foreach (var orderNumber in _orderNumberMap)
            {
                // The primary is reported separately and regardless of its quantity.
                if (orderNumber.Key == PrimaryOrderNumberId)
                {
                    // If the primary has no digits, ConvertToOrderNumber returns null and the
                    // primary order number stays empty.
                    primaryOrderNumber = orderNumber.Value.ConvertToOrderNumber()?.OrderNumber ?? string.Empty;
                }
                else if (orderNumber.Value.Quantity > 0 || orderNumber.Value.Quantity == -1)
                {
                    var orderNumberWithQuantity = orderNumber.Value.ConvertToOrderNumber();
                    if (orderNumberWithQuantity != null)
                    {
                        orderNumberWithQuantityList.Add(orderNumberWithQuantity);
                    }
                }
            }

            return new OrderNumbers(primaryOrderNumber, orderNumberWithQuantityList, BaseTypeOrderNumber);
        }

        /// <summary>
        /// Gets the OrderNumber associated with the Id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>OrderNumber</returns>
        public IOrderNumberData GetOrderNumber(string id)
        {
            // An unknown id returns null rather than throwing.
            if (!_orderNumberMap.ContainsKey(id))
            {
                return null;
            }

            return _orderNumberMap[id];
        }

        /// <summary>
        /// Sets the OrderNumber under the id of its definition
        /// </summary>
        /// <param name="value">The order number</param>
        public void SetOrderNumber(IOrderNumberData value)
        {
            if (value == null)
            {
                return;
            }

            // Setting a second order number with the same definition id replaces the first.
            _orderNumberMap[value.Def.Id] = value;
        }

        /// <summary>
        /// Enumerates through all <see cref="OrderNumberData"/>
        /// </summary>
        /// <returns><see cref="OrderNumberData"/></returns>
        public IEnumerable<IOrderNumberData> EnumerateOrderNumbers()
        {
            return _orderNumberMap.Values;
        }
    }
}
