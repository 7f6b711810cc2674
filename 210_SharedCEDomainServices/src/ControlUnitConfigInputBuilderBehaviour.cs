/*
 * Collects the inputs for a configuration-engine request for one control unit and turns them into
 * a ConfigInput. Construction stores the services and context data and starts with an empty
 * context dictionary. ReadFromDatabase loads the unit's product data by id. The Append and Update
 * methods fill the dictionary from the supplied context data, from controller input and from the
 * loaded product's series id. BuildConfigInput then wraps the order numbers, that dictionary and
 * the culture; AppendContextWithDatabaseValues needs ReadFromDatabase to have loaded a non-null
 * product first.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.FrequencyConverter;
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.CE.DomainModel;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.CE.DomainServices
{
    public class ControlUnitConfigInputBuilderBehaviour : EqualityComparerBase<ControlUnitConfigInputBuilderBehaviour>, IConfigInputBuilderBehaviour
    {
        private IDBAdapterForControlElectronics DbAdapterForControlElectronics { get; }
        private IOrderNumbers OrderNumbers { get; }
        private IConfigInputFromController InputFromController { get; }
        private IReadOnlyDictionary<string, object> ContextData { get; }
        /// <summary>
        /// Null until ReadFromDatabase runs, and still null afterwards when the database has no
        /// unit for ControlUnitId; IsProductAvailable reports which case holds.
        /// </summary>
        private ControlUnitData ProductData { get; set; }
        private Dictionary<string, object> ContextDictionary { get; }
        /// <summary>
        /// Starts as the primary order number and is replaced by SetProductDataId; in the code here
        /// it only takes part in Equals and GetHashCode.
        /// </summary>
        private string OrderNumber { get; set; }
        private CultureInfo CultureInfo { get; }
        private int ControlUnitId { get; }


        public ControlUnitConfigInputBuilderBehaviour(int controlUnitId,
            IDBAdapterForControlElectronics db,
            IOrderNumbers orderNumbers,
            IConfigInputFromController inputFromController,
            IReadOnlyDictionary<string, object> contextData,
            CultureInfo cultureInfo)
        {
            ControlUnitId = controlUnitId;
            ContextData = contextData;
            DbAdapterForControlElectronics = db;
            OrderNumbers = orderNumbers;
            InputFromController = inputFromController;
            CultureInfo = cultureInfo;
            ContextDictionary = new Dictionary<string, object>();
            OrderNumber = orderNumbers?.PrimaryOrderNumber;
        }

        public IConfigInputBuilderBehaviour Clone()
        {
            // The clone copies order numbers, controller input and culture but shares the database
            // adapter and the context data. Its context dictionary starts empty, its product data
            // is not loaded, and OrderNumber is taken again from the cloned primary order number.
            return new ControlUnitConfigInputBuilderBehaviour(ControlUnitId,
                DbAdapterForControlElectronics,
                OrderNumbers?.Clone(),
                InputFromController?.Clone(),
                ContextData,
                (CultureInfo)CultureInfo?.Clone());
        }

        public void SetProductDataId(IProductDataID productDataId)
        {
            // Only a ControlUnitProductDataId is accepted; any other type, or null, raises
            // ArgumentException.
            if (productDataId is not ControlUnitProductDataId actprodId)
            {
                throw new ArgumentException(nameof(productDataId));
            }

            OrderNumber = actprodId.OrderNumber;
        }

        /// <summary>
        /// Checks if all required parameters are available
        /// </summary>
        public bool CheckInputParameters()
        {
            // InputFromController is not checked, because UpdateContextWithControllerValues skips
            // a null controller.
            if (ControlUnitId.Equals(-1))
            {
                return false;
            }

            if (DbAdapterForControlElectronics == null)
            {
                return false;
            }

            if (OrderNumbers == null)
            {
                return false;
            }

            return true;
        }

        public void ReadFromDatabase()
        {
            ProductData = DbAdapterForControlElectronics.GetControlUnitDataById(ControlUnitId);
        }

        public bool IsProductAvailable()
        {
            return ProductData != null;
        }

        public void AppendContextWithGraphValues()
        {
            // An entry whose key is already present is overwritten, so repeated calls refresh
            // values rather than throwing on duplicate keys.
            ContextData.ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                {
                    ContextDictionary[x.Key] = x.Value;
                }
                else
                {
                    ContextDictionary.Add(x.Key, x.Value);
                }
            });
        }

        public void UpdateContextWithControllerValues()
        {
            // The controller receives the live dictionary, so its edits land on top of any graph
            // values copied in before it.
            InputFromController?.UpdateContextWithUserInput(ContextDictionary);
        }

        public void AppendContextWithDatabaseValues()
        {
            // The indexer overwrites any SeriesID already placed there by graph or controller
            // values.
            ContextDictionary[ConfigContextList.SeriesID] = ProductData.SeriesId;
        }

        public ConfigInput BuildConfigInput()
        {
            return new ConfigInput(OrderNumbers, new ConfigContext(ContextDictionary), CultureInfo);
        }

        public string GetPrimaryOrderNumber()
        {
            return OrderNumbers.PrimaryOrderNumber;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not ControlUnitConfigInputBuilderBehaviour other)
            {
                return false;
            }

            if (ControlUnitId != other.ControlUnitId)
            {
                return false;
            }

            // Order numbers, controller input and culture are compared through their own Equals,
            // and the context data entry by entry; the database adapter and loaded product data
            // are not compared.
            if (!EqualityComparer<IOrderNumbers>.Default.Equals(OrderNumbers, other.OrderNumbers))
            {
                return false;
            }

            if (!EqualityComparer<IConfigInputFromController>.Default.Equals(InputFromController, other.InputFromController))
            {
                return false;
            }

            if (!ObjectExtensions.ReadOnlyDictionariesEqual(ContextData, other.ContextData))
            {
                return false;
            }

            if (!EqualityComparer<CultureInfo>.Default.Equals(CultureInfo, other.CultureInfo))
            {
                return false;
            }

            if (OrderNumber != other.OrderNumber)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return (ControlUnitId.GetHashCode(), OrderNumbers, InputFromController, ContextData.GetEnumerableHashCode(), OrderNumber, CultureInfo).GetHashCode();
        }
    }
}
