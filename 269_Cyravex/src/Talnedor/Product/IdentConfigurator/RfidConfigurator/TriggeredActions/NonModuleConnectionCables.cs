using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Updates the order list entries for non module connection cables.<br />
    /// </summary>
    /// <seealso cref="Cyravex.Talnedor.Product.IdentConfigurator.Core.IdentTriggeredActionBase" />
    internal class NonModuleConnectionCables : NonModuleConnectionCablesBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NonModuleConnectionCables"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="currentDevice">The current device.</param>
        public NonModuleConnectionCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice) //ctor
        {
        }

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
                yield return "ConnectionType";
                yield return "NonModuleConnection";
                yield return "UsePreassembledCable";
                yield return "ReaderCommunicationType";
            }
        }

        #region IDENTSB-521

        /// <summary>
        /// Gets the non module cables depending on the non module connection type and reader mlfb.
        /// </summary>
        /// <param name="nonModuleConnectionType">The non module connection type.</param>
        /// <param name="readerMlfb">The reader mlfb.</param>
        /// <param name="model">The graph.</param>
        /// <returns>List of <see cref="ForeignArticleData" /> which represents the unassembled cables.</returns>
        protected override IEnumerable<ForeignArticleData> GetForeignUnassembledCables(string nonModuleConnectionType, string readerMlfb, IGraph model)
        {
            // Base cables are yielded first, in their own order, and the IO-Link master cable is
            // appended after them.
            foreach (ForeignArticleData articleData in base.GetForeignUnassembledCables(nonModuleConnectionType, readerMlfb, model))
            {
                yield return articleData;
            }

            // The extra unassembled cable applies only to a foreign IO-Link master with an RF200
            // reader. A null reader mlfb from GetReaderMlfb reaches the group check here.
            if (nonModuleConnectionType == "RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster" && ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderRf200"))
            {
                yield return CommonConstants.ForeignArticleDatas.UnassembledCableIoLinkMaster;
            }
        }

        /// <inheritdoc />
        protected override string GetNonModuleConnectionType(IGraph model)
        {
            string nonModuleConnectionType = base.GetNonModuleConnectionType(model);
            // An empty string from the base is normalized to null, so callers only ever see null
            // for "no connection type".
            if (!string.IsNullOrEmpty(nonModuleConnectionType))
            {
                return nonModuleConnectionType;
            }

            return null;
        }

        /// <inheritdoc />
        protected override string GetReaderMlfb(IGraph model)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // A hidden reader option counts as no reader even if it still holds a value.
            if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
            {
                return null;
            }

            return readerMlfbOption.Value;
        }

        #endregion
    }
}
