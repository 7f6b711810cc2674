/*
 * Collects the data for one line module into a configuration context and wraps it, with the order
 * numbers and culture, into a ConfigInput. The caller first needs an order number, taken from the
 * base-type order number or later from SetProductDataId. It then loads the product with
 * ReadFromDatabase and fills ContextDictionary in steps. Graph values from ContextData, controller
 * input and database values all write into the same dictionary, so a later step overwrites keys an
 * earlier one set. AppendContextWithDatabaseValues reads ProductData without a null check, so it
 * needs ReadFromDatabase and a product that exists.
 */
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using static Siemens.Sizer.ConfigurationEngineInterface.ConfigContextList;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.LineModule
{
    public class LineModuleConfigInputBuilderBehaviour : EqualityComparerBase<LineModuleConfigInputBuilderBehaviour>,
        IConfigInputBuilderBehaviour
    {
        private IDBAdapterForLineModules DbAdapterForLineModules { get; }
        private IOrderNumbers OrderNumbers { get; }
        private IConfigInputFromController InputFromController { get; }
        private IReadOnlyDictionary<string, object> ContextData { get; }
        private CultureInfo CultureInfo { get; }
        private BaseLineModuleProductData ProductData { get; set; }
        /// <summary>
        /// Working context that the Append and Update methods fill, and that BuildConfigInput
        /// wraps. It starts empty for every instance.
        /// </summary>
        private Dictionary<string, object> ContextDictionary { get; }
        private string OrderNumber { get; set; }

        public LineModuleConfigInputBuilderBehaviour(IDBAdapterForLineModules db, IOrderNumbers orderNumbers, IConfigInputFromController inputFromController, IReadOnlyDictionary<string, object> contextData, CultureInfo cultureInfo)
        {
            ContextData = contextData;
            DbAdapterForLineModules = db;
            OrderNumbers = orderNumbers;
            InputFromController = inputFromController;
            CultureInfo = cultureInfo;
            ContextDictionary = new Dictionary<string, object>();
            // OrderNumber is set to the base-type number only when a primary order number is
            // present. Otherwise it stays null and CheckInputParameters fails until
            // SetProductDataId supplies one.
            if (!string.IsNullOrWhiteSpace(orderNumbers?.PrimaryOrderNumber))
            {
                OrderNumber = orderNumbers?.BaseTypeOrderNumber;
            }
        }

        public IConfigInputBuilderBehaviour Clone()
        {
            // The database adapter and ContextData are shared with the copy, not cloned. The copy
            // starts with an empty ContextDictionary and no ProductData. It takes its OrderNumber
            // from the cloned OrderNumbers again, so a value set through SetProductDataId is not
            // carried over.
            return new LineModuleConfigInputBuilderBehaviour(DbAdapterForLineModules, OrderNumbers?.Clone(),
                InputFromController?.Clone(), ContextData, (CultureInfo)CultureInfo?.Clone());
        }

        public void SetProductDataId(IProductDataID productDataId)
        {
            // Any other implementation, and null, fails the pattern test and raises
            // ArgumentException.
            if (!(productDataId is LineModuleProductDataId lmProductDataId))
            {
                throw new ArgumentException(nameof(productDataId));
            }

            OrderNumber = lmProductDataId.OrderNumber;
        }

        public bool CheckInputParameters()
        {
            if (DbAdapterForLineModules == null)
            {
                return false;
            }
            if (OrderNumbers == null)
            {
                return false;
            }
            if (OrderNumber == null)
            {
                return false;
            }
            return true;
        }

        public void ReadFromDatabase()
        {
            // Replaces ProductData on each call. The adapter's result may be null, and
            // IsProductAvailable reports that.
            ProductData = DbAdapterForLineModules.GetLineModuleByOrderNumber(OrderNumber);
        }

        public bool IsProductAvailable()
        {
            return ProductData != null;
        }

        public void AppendContextWithGraphValues()
        {
            // Copies every graph entry into the working context, replacing any value already
            // stored under the same key.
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
            // Does nothing when no controller input was supplied. Otherwise the controller edits
            // the dictionary in place.
            InputFromController?.UpdateContextWithUserInput(ContextDictionary);
        }

        public void AppendContextWithDatabaseValues()
        {
            // SeriesId is null when GeneralData is missing. The rated power falls back to 0.0 when
            // ElectricalData is null. Both keys are assigned through the indexer, so they replace
            // values from earlier steps.
            ContextDictionary[SeriesID] = ProductData.GeneralData?.SeriesId;
            ContextDictionary[ConverterRatedPower] = ProductData.ElectricalData?.RatedPower.Value ?? default(double);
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
            // ProductData, ContextDictionary and the database adapter are not part of equality.
            // Two instances with equal order numbers, controller input, graph context, culture and
            // order number are equal even if only one has loaded its product.
            if (this == obj)
            {
                return true;
            }
            if (!(obj is LineModuleConfigInputBuilderBehaviour other))
            {
                return false;
            }
            if (!EqualityComparer<IOrderNumbers>.Default.Equals(OrderNumbers, other.OrderNumbers))
            {
                return false;
            }
            if (!EqualityComparer<IConfigInputFromController>.Default.Equals(InputFromController, other.InputFromController))
            {
                return false;
            }
            if (!ContextData.ReadOnlyDictionariesEqual(other.ContextData))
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
            // Hashes the same members that Equals compares, with ContextData hashed by content.
            return HashCode.Combine(OrderNumbers, InputFromController, ContextData.GetEnumerableHashCode(), OrderNumber, CultureInfo);
        }
    }
}
