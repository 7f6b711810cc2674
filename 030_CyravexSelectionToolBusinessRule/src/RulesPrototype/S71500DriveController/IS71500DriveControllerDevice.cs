/*
 * An S71500 drive controller device as a business object, with a device id and its CPUs given as
 * modules.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController;

public interface IS71500DriveControllerDevice : IBusinessObject
{
    string DeviceId { get; }

    IEnumerable<IModule> Cpus { get; }
}
