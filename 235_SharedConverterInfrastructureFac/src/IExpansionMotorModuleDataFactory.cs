/*
 * Factory contract that builds expansion motor module data input from a string-keyed dictionary
 * giving a CombiSlotType for each combi-assigned axis entry.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IExpansionMotorModuleDataFactory
{
    ExpansionMotorModuleDataInput CreateExpansionMotorModuleDataInput(
        Dictionary<string, CombiSlotType> combiAssignedAxisInfo);
}
