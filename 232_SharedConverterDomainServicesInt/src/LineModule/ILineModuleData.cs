/*
 * Gives cloneable access to line module data through try-style lookups by order number. It also
 * offers a filtered listing whose isForCombi flag mirrors the database adapter's GetLineModules.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.LineModule.ProductData;

// ReSharper disable once CheckNamespace
namespace Shared.Converter.DomainServices.Interfaces.LineModule
{
    /// <summary>
    /// Provides access to the line module database
    /// </summary>
    public interface ILineModuleData:ICloneable<ILineModuleData>
    {
        /// <summary>
        /// Check the bool result before using the out value.
        /// </summary>
        bool TryGetProductData(string orderNumber, out BaseLineModuleProductData lineModuleProductData);
        bool TryGetConfigurableLinkData(string orderNumber, out ConfigurableLinkData configurableLinkData);
        IEnumerable<BaseLineModuleProductData> GetLineModules(ProductFilterSettings productFilterSettings, bool isForCombi);
    }
}
