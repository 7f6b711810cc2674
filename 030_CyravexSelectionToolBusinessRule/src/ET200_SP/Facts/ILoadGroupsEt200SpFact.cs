/*
 * Carries the data for an ET200SP rule: the Device, plus its load groups as three
 * LoadGroupAccessory sequences (electronic modules, motor starters and potential distributors).
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

public interface ILoadGroupsEt200SpFact
{
    Device Device { get; }

    IEnumerable<LoadGroupAccessory> LoadGroupsElectronicModules { get; }
    IEnumerable<LoadGroupAccessory> LoadGroupsMotorStarter { get; }
    IEnumerable<LoadGroupAccessory> LoadGroupsPotentialDistributors { get; }
}
