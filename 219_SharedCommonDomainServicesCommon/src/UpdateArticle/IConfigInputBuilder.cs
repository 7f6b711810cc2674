/*
 * A cloneable builder that produces a ConfigInput, either generally or for a given product data
 * ID, and reports the primary order number.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.DomainServices.Commons.UpdateArticle;

public interface IConfigInputBuilder: ICloneable<IConfigInputBuilder>
{
    ConfigInput CreateConfigInput();

    ConfigInput CreateConfigInputForProduct(IProductDataID productDataId);
    string GetPrimaryOrderNumber();
}
