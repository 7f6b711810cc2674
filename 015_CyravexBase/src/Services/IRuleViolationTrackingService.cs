/*
 * Takes a batch of rule constraint violations and returns nothing.
 */
using System.Collections.Generic;
using Cyravex.Rule;

namespace Cyravex.Base.Services
{
    public interface IRuleViolationTrackingService
    {
        void TrackViolations(IEnumerable<RuleConstraintViolation> violations);
    }
}
