// using Shared.Axis.Infrastructure.Adapter.Interfaces.Axis; -- no part declares this namespace and nothing here uses it
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

/// <summary>
/// Line module helper: validates the axis within the project and supplies the product image.
/// </summary>
public interface ILineModuleDataSourceHelper
{
    AxisValidationResult GetAxisValidationResult(IReadOnlyProject project, IReadOnlyLineModule lineModule);
    
    byte[] GetProductImageForLineModule(IReadOnlyProduct product);
}
