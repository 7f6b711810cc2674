/*
 * A load feeder with id, display name, size, slot count and connection type, plus flags for
 * layout, derating, link modules and contactor base use. It holds an assignment to an infeed
 * system through a single nullable id, so it can belong to at most one system at a time.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
internal interface ILoadFeeder
{
    string Id { get; }

    string DisplayName { get; }

    string Size { get; }

    int SlotCount { get; }

    string ConnectionType { get; }

    bool IsUsableForInfeedSystem { get; }

    string? AssignedToInfeedSystemId { get; }

    bool RequiresSeparateLayout { get; }

    bool RequiresDerating80Percent { get; }

    bool HasIntegratedLinkModule { get; }

    bool HasLinkModuleAccessory { get; }

    int ContactorCount { get; }

    void AddLinkModuleAccessory(Article accessory);

    bool IsAssignableTo(string infeedSystemId);

    void AssignTo(string infeedSystemId);

    void ClearAssignment();

    bool IsUsableWithContactorBase { get; }
}
