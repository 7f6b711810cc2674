using Shared.Common.ApplicationServices.Commons.Progress;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Common.ApplicationServices.Commons
{
    /// <summary>
    /// Calculation service contract: cached results are returned directly, otherwise the service
    /// computes them.
    /// </summary>
    public interface IServiceBase<TInputData, TOutputData>
    {
        /// <summary>
        /// Request a service, returns result after calculation-time asynchronously (future-promise-pattern).
        /// </summary>
        /// <param name="inputData">Step inputData parameter.</param>
        /// <param name="progress">Callback, that is called after each single step inside the service finished.</param>
        /// <param name="cancellationToken">Token that allows thread-save cancellation.</param>
        /// <returns>The Task object that represents the asynchronous operation.</returns>
        Task<TOutputData> RequestAsync(TInputData inputData, CancelableProgress<int> progress,
            CancellationToken cancellationToken);

        /// <summary>
        /// Should never be used! Workaround for an AssetMgmt-Main-Thread restricition.
        /// Sometimes TST has to be called synchronously because AssetMgmt runs only in the application main thread and every async-await call will end running in a different thread. 
        /// Request a service, returns result synchronously.
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns>Service output.</returns>
        TOutputData RequestSync(TInputData inputData);
    }
}
