/*
 * Reads status messages for an object given by id, device or group, with GetMessagesDirect
 * overloads mirroring GetMessages over the same three inputs, and an overall CalculationResultType
 * for a device or group.
 */
using System.Collections.Generic;

using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons;

public interface ISizerStatusCalculationService
{
    IEnumerable<StatusMessage> GetMessages(string objectId);

    IEnumerable<StatusMessage> GetMessages(IReadOnlyDevice device);

    IEnumerable<StatusMessage> GetMessages(IReadOnlyGroup group);

    IEnumerable<StatusMessage> GetMessagesDirect(string objectId);

    IEnumerable<StatusMessage> GetMessagesDirect(IReadOnlyDevice device);

    IEnumerable<StatusMessage> GetMessagesDirect(IReadOnlyGroup group);

    CalculationResultType GetStatus(IReadOnlyDevice device);

    CalculationResultType GetStatus(IReadOnlyGroup group);
}
