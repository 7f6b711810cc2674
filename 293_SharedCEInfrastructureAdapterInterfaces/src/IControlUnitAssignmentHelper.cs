// Assigns control-unit data and writes the control unit's order-list articles; 115's ControlUnitAssignmentHelper
// implements it, 115's adapter and device factory, 190's migration and 191's multi-axis structure call it.
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

public interface IControlUnitAssignmentHelper
{
    void CreateArticleInOrderList(IDevice device, ControlUnitData controlUnitData, string cpuOrderNumber, string cpuCncSoftware);

    void CreateArticleInOrderListFromUpdateArticleResult(IDevice device, ControlUnitData controlUnitData, UpdatedDeviceArticles updatedDeviceArticles, string cpuOrderNumber, string cpuCncSoftware);

    ControlUnitData GetNextAvailableControlUnitData(IGroup group, int cpuSeriesId, int maxCU3x0, int maxNxModules, int maxNx15Modules, int maxNx10Modules);
}
