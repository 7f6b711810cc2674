/*
 * Keeps the device sequence passed to its constructor by reference, without copying it, so a lazy
 * sequence is evaluated again each time it is enumerated.
 */
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class MigrationSourceFact : IFact
{
    public MigrationSourceFact(IEnumerable<Device> devices)
    {
        Devices = devices;
    }

    public IEnumerable<Device> Devices { get; private set; }
}
