/*
 * Result types for IPC MLFB searches: IpcSearchFailure holds the index and kind of the first
 * mismatch, and IpcSearchResult carries either such a failure or an IPC type with its price.
 */
using Cyravex.Business.ProductDefinition.Model.Prices;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc
{
    public class IpcSearchFailure
    {
        /// <summary>
        /// The position keeps its default of 0.
        /// </summary>
        public IpcSearchFailure()
        {
            FailureType = FailureType.None;
        }

        public IpcSearchFailure(int failurePositionInMlfb, FailureType failureType)
        {
            this.FailurePositionInMlfb = failurePositionInMlfb;
            FailureType = failureType;
        }

        public int FailurePositionInMlfb { get; private set; }
        public FailureType FailureType { get; private set; }
    }

    public class IpcSearchResult
    {
        public IpcSearchResult(IpcSearchFailure searchFailure)
        {
            SearchFailure = searchFailure;
            IpcType = string.Empty;
        }

        public IpcSearchResult(string ipcType, Price lnPrice)
        {
            IpcType = ipcType;
            LnPrice = lnPrice;
            SearchFailure = null;
        }

        public string IpcType { get; private set; }
        public Price LnPrice { get; private set; }
        public IpcSearchFailure SearchFailure { get; private set; }
        /// <summary>
        /// Depends only on SearchFailure being null and not on its FailureType, so a result built
        /// from a None failure still reports false.
        /// </summary>
        public bool ValidMlfbFound => SearchFailure is null;
    }
}
