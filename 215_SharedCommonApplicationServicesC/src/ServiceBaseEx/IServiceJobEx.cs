using System.Threading;
using Shared.Common.ApplicationServices.Commons.Progress;

namespace Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

/// <summary>
/// A job represent a request of a client, e.g. open TechnologyDataSheet, startup OptimizationService... .
/// It's written in the expert-services-layer and decoupled from the client-layer (GUI thread has no arrows to a job).
/// Executes TechnologyDataSheet-, Optimization- or TasteTest-Services.
/// Can be modified inside ServiceBase.
/// </summary>
public interface IServiceJobEx<in TInputData, out TOutputData>
{
    /// <summary>
    /// Executes current job.
    /// </summary>
    /// <param name="input">Input which is needed for execution for this job.</param>
    /// <returns>Returns the output of the job; ServiceBaseEx runs it on one of its background-threads.</returns>
    TOutputData Execute(TInputData input, CancelableProgress<int> progress, CancellationToken cancelToken);
}
