/*
 * Rebuilds the list of stationary reader MLFBs offered whenever any of the five identify options
 * changes. GetAvailableValues lazily joins article groups from "CodeReadingSystems" in a fixed
 * order: ReaderMv420 if allowed, ReaderMv440 always, and ReaderMv500 if allowed. The inherited
 * SetAvailableValuesAndTrySelectValue receives that sequence.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class StationaryReaderMlfbs : IdentTriggeredActionBase
    {
        public StationaryReaderMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string?> Triggers
        {
            get
            {
                yield return "IdentifyDmc";
                yield return "IdentifyBarcode";
                yield return "IdentifyText";
                yield return "IdentifyCode";
                yield return "IdentifyPattern";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
        {
            UserSelectionConfiguratorOptionalString option = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            SetAvailableValuesAndTrySelectValue(option, GetAvailableValues(model));
        }

        /// <summary>
        /// The result is built lazily, so the two allowance checks run when the caller enumerates
        /// it, not when Execute calls this method. The order of the result follows the order of the
        /// groups.
        /// </summary>
        private IEnumerable<string?> GetAvailableValues(IGraph model)
        {
            if (CodeReaderHelper.IsMv420Allowed(model))
            {
                IEnumerable<string?> mv420Readers = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "ReaderMv420");

                foreach (string? product in mv420Readers)
                {
                    yield return product;
                }
            }

            // The ReaderMv440 group has no allowance check, so it is offered whatever the other
            // two checks return.
            IEnumerable<string?> mv440Readers = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "ReaderMv440");

            foreach (string? product in mv440Readers)
            {
                yield return product;
            }

            if (CodeReaderHelper.IsMv500Allowed(model))
            {
                IEnumerable<string?> mv500Readers = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "ReaderMv500");

                foreach (string? product in mv500Readers)
                {
                    yield return product;
                }
            }
        }
    }
}
