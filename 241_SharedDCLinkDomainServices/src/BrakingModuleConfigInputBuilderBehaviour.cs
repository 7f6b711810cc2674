/*
 * Holds a series id, order numbers, a config context and a culture, and turns them into a
 * ConfigInput for the configuration engine. The database, graph, controller and product-data hooks
 * do nothing here, so the input comes only from what the constructor received. Input counts as
 * valid, and the product as available, whenever a series id is present. Clone calls Clone on each
 * reference member, and equality compares all four values, so builders made from equal data count
 * as equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Shared.DCLink.DomainServices
{
    public class BrakingModuleConfigInputBuilderBehaviour : EqualityComparerBase<BrakingModuleConfigInputBuilderBehaviour>, IConfigInputBuilderBehaviour, ICloneable<IConfigInputBuilderBehaviour>
    {
        private int? SeriesId { get; }

        private IOrderNumbers OrderNumbers { get; }

        private IConfigContext ConfigContext { get; }

        private CultureInfo CultureInfo { get; }

        public BrakingModuleConfigInputBuilderBehaviour(int? seriesId, IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo)
        {
            SeriesId = seriesId;
            OrderNumbers = orderNumbers;
            ConfigContext = configContext;
            CultureInfo = cultureInfo;
        }

        public void AppendContextWithDatabaseValues() { }

        public void AppendContextWithGraphValues() { }

        public ConfigInput BuildConfigInput()
        {
            // The context's dictionary must be a Dictionary<string, object>, or the cast throws
            // InvalidCastException; it is then wrapped in a new ConfigContext before being passed
            // on.
            return new ConfigInput(OrderNumbers, new ConfigContext((Dictionary<string, object>)ConfigContext.ContextDictionary), CultureInfo);
        }

        public bool CheckInputParameters()
        {
            // Only the series id is checked; order numbers, context and culture are not looked at.
            return SeriesId.HasValue;
        }

        public string GetPrimaryOrderNumber()
        {
            return OrderNumbers.PrimaryOrderNumber;
        }

        public bool IsProductAvailable()
        {
            return SeriesId.HasValue;
        }

        public void ReadFromDatabase() { }

        public void SetProductDataId(IProductDataID productDataId) { }

        public void UpdateContextWithControllerValues() { }

        public IConfigInputBuilderBehaviour Clone()
        {
            // The series id is a value type and is passed as is, while each reference member is
            // cloned; the culture clone comes back as object and is cast to CultureInfo.
            return new BrakingModuleConfigInputBuilderBehaviour(SeriesId, OrderNumbers.Clone(), ConfigContext.Clone(), (CultureInfo)CultureInfo.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (obj is not BrakingModuleConfigInputBuilderBehaviour other) return false;

            if (!EqualityComparer<int?>.Default.Equals(SeriesId, other.SeriesId)) return false;
            if (!EqualityComparer<IOrderNumbers>.Default.Equals(OrderNumbers, other.OrderNumbers)) return false;
            // ConfigContext is compared by calling its own Equals, not through a default comparer,
            // so it must not be null here.
            if (!ConfigContext.Equals(other.ConfigContext)) return false;
            if (!EqualityComparer<CultureInfo>.Default.Equals(CultureInfo, other.CultureInfo)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the same four values that Equals compares, so equal builders give equal
            // hashes; every reference member must be non-null or this throws.
            return HashCode.Combine(SeriesId.GetHashCode(), OrderNumbers.GetHashCode(), ConfigContext.GetHashCode(), CultureInfo.GetHashCode());
        }
    }
}
