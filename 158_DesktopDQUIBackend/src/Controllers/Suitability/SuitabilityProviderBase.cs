/*
 * Defines the provider contract, one GetDetails sequence per set of topology checks, and the
 * shared mapping from boolean validation results to DetailStatus. GetErrorStatus adds the rule
 * that a topology without connections makes a check Irrelevant before its flag is considered.
 */
using System.Collections.Generic;
using Shared.Common.UI.Backend.Suitability;

namespace Desktop.DQ.UI.Backend.Controllers.Suitability;

public abstract class SuitabilityProviderBase
{
    public abstract IEnumerable<SuitabilityDetail> GetDetails();

    protected static DetailStatus GetErrorStatus(bool validationResult, bool hasConnection)
    {
        if (!hasConnection)
            return DetailStatus.Irrelevant;

        return GetErrorStatusFromFlag(validationResult);
    }

    protected static DetailStatus GetErrorStatusFromFlag(bool flag)
    {
        return flag ? DetailStatus.Error : DetailStatus.Ok;
    }

    protected static DetailStatus GetWarningStatusFromFlag(bool flag)
    {
        return flag ? DetailStatus.Warning : DetailStatus.Ok;
    }
}
