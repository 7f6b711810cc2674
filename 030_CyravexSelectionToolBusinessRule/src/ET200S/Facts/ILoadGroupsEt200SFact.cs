/*
 * Carries the data for an ET200S rule: the Device, plus its load-group modules split into five
 * separate LoadGroupModule sequences (electronic modules, motor starter, 400V, solution-local and
 * additional-terminal groups).
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

public interface ILoadGroupsEt200SFact
{
    Device Device { get; }

    IEnumerable<LoadGroupModule> LoadGroupsElectronicModules { get; }
    IEnumerable<LoadGroupModule> LoadGroupsMotorStarter { get; }
    IEnumerable<LoadGroupModule> LoadGroups400V { get; }
    IEnumerable<LoadGroupModule> LoadGroupsSolutionLocal { get; }
    IEnumerable<LoadGroupModule> LoadGroupsAdditionalTerminal { get; }
}
