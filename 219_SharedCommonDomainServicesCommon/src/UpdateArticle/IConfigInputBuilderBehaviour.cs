/*
 * A cloneable set of steps for assembling a ConfigInput. It takes a product data ID, validates
 * inputs, reads and checks product data, enriches the context from graph, controller and database
 * values, and builds the input.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.DomainServices.Commons.UpdateArticle;

public interface IConfigInputBuilderBehaviour: ICloneable<IConfigInputBuilderBehaviour>
{
    void SetProductDataId(IProductDataID productDataId);
    bool CheckInputParameters();
    void ReadFromDatabase();
    bool IsProductAvailable();
    void AppendContextWithGraphValues();
    void UpdateContextWithControllerValues();
    void AppendContextWithDatabaseValues();
    ConfigInput BuildConfigInput();
    string GetPrimaryOrderNumber();
}
