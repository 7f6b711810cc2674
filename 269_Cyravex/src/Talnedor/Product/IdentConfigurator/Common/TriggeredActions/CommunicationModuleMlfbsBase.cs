/*
 * Decides whether the communication module MLFB option is shown, and fills it with values when it
 * is. Execute reads the connection type and asks the subclass for the reader MLFB and the
 * candidate module MLFBs. It passes all three to the overridable Show test. The option's Visible
 * flag is updated on every run, but values are set only when it is shown.
 * GetSortedCommunicationMlfbs gives subclasses a catalog ordering that puts Siplus modules after
 * all others.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class CommunicationModuleMlfbsBase : IdentTriggeredActionBase
    {
        protected CommunicationModuleMlfbsBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);

            var readerMlfb = GetReaderMlfb(model);

            var availableValues = GetAvailableValues(model, readerMlfb).ToList();

            // The first argument is true only for the two connection type values below; any other
            // connection type hides the option.
            var show = Show(connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule") ||
                            connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster"), readerMlfb, availableValues);

            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            // Visibility is written before the early return, so a hidden option does not keep a
            // stale visible state.
            communicationModuleMlfbOption.Visible = show;
            if (!show)
            {
                return;
            }

            SetAvailableValuesAndTrySelectValue(communicationModuleMlfbOption, availableValues);
        }

        protected abstract IEnumerable<string> GetAvailableValues(IGraph model, string readerMlfb);
        protected abstract string GetReaderMlfb(IGraph model);

        protected IEnumerable<string> GetSortedCommunicationMlfbs(List<string> communicationModuleMlfbs)
        {
            var siplusModules = communicationModuleMlfbs.Where(IsSiplus).ToList();

            // Except also drops duplicates, so a repeated non-Siplus MLFB appears once, while
            // repeated Siplus MLFBs keep their repeats.
            var nonSiplusModules = communicationModuleMlfbs.Except(siplusModules).ToList();

            // Example: for [S1, A, B] where only S1 is Siplus, the result is the catalog order of
            // A and B, followed by S1.
            return Sort(nonSiplusModules).Concat(Sort(siplusModules));
        }

        private bool IsSiplus(string mlfb) => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Siplus");
        private IEnumerable<string> Sort(IEnumerable<string> mlfbs)
        {
            return ServiceWrapper.OrderByCatalog(mlfbs, "IdentCommunication");
        }

        /// <summary>
        /// The default needs a matching connection type, a non-null reader MLFB and at least one
        /// candidate; subclasses may override it.
        /// </summary>
        protected virtual bool Show(bool communicationModuleSelected, string readerMlfb,
            IEnumerable<string> availableValues)
        {
            return communicationModuleSelected && readerMlfb != null && availableValues.Any();
        }
    }
}
