/*
 * Collects assignment information entries for a single read-only control unit adapter.
 */
using System.Collections.Generic;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.Interfaces;

public interface IAssignmentDataCollector
{
    IEnumerable<ControlUnitAssignmentInfo> Collect(IReadonlyControlUnitAdapter controlUnit);
}
