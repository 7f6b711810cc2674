using System.Collections.Concurrent;
using System.Threading.Tasks;
using Cyravex.Business.SelectionTool.Model;
namespace Cyravex.Base.Prism.SelectionTool.Plugin.ArticlePrices
{
    /// <summary>
    /// Matches price requests to server answers by request id.
    /// </summary>
    public interface IPriceRequestQueue
    {
        /// <summary>
        /// Wait for the answer based on the <paramref name="id"/> under which the request was created and given to the server
        /// </summary>
        /// <param name="id">The id which was given to the server</param>
        Task<CommercialData> GetResultAsync(string id);

        /// <summary>
        /// Try to add the given request
        /// </summary>
        /// <param name="id">reqestId</param>
        bool TryAdd(string id);
    }
}
