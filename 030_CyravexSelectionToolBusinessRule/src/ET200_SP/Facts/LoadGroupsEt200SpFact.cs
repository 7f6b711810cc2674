/*
 * Fact that carries one device together with its load groups, split into electronic modules, motor
 * starters and potential distributors. The sequences are stored as passed, so a lazily built
 * sequence is evaluated again on each enumeration. None of the properties can be set from outside
 * after construction.
 */
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule.Fact;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

public class LoadGroupsEt200SpFact : IFact, ILoadGroupsEt200SpFact
{
    public LoadGroupsEt200SpFact(Device device, IEnumerable<LoadGroupAccessory> loadGroupsElectronicModules,
        IEnumerable<LoadGroupAccessory> loadGroupsMotorStarter,
        IEnumerable<LoadGroupAccessory> loadGroupsPotentialDistributors)
    {
        Device = device;
        LoadGroupsElectronicModules = loadGroupsElectronicModules;
        LoadGroupsMotorStarter = loadGroupsMotorStarter;
        LoadGroupsPotentialDistributors = loadGroupsPotentialDistributors;
    }

    public Device Device { get; private set; }
    public IEnumerable<LoadGroupAccessory> LoadGroupsElectronicModules { get; }
    public IEnumerable<LoadGroupAccessory> LoadGroupsMotorStarter { get; }
    public IEnumerable<LoadGroupAccessory> LoadGroupsPotentialDistributors { get; }
}
