using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

/// <summary>
/// Grants access to axis data for line module combi dimensioning
/// </summary>
public interface IAxisDataForLineModuleCombi : IAxisDataForConverters
{
    string GetAxisName();
}
