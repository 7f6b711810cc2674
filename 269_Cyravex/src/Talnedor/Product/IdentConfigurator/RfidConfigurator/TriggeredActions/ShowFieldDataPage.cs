/*
 * Controls whether FieldDataPage is visible for the current reader, antenna and transponder
 * choice. The page is shown only when the combination has a transponder-reader tuple, a matrix
 * entry and tag data. These are the same three lookups SetFieldDataOptionValues needs before it
 * writes any field values.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class ShowFieldDataPage : FieldDataTriggeredAction
    {
        public ShowFieldDataPage(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
                yield return "AntennaMlfb";
                yield return "OptionalAntennaMlfb";
                yield return "TransponderMlfb";
            }
        }

        /// <summary>
        /// Returns true only when all three lookups succeed. It stops at the first missing one, so
        /// later lookups are not made.
        /// </summary>
        private bool CheckReaderTransponderCombinationForFieldData(string readerMlfb, string antennaMlfb, string transponderMlfb)
        {
            var trTuple = GetTransponderReaderTuple(readerMlfb, antennaMlfb, transponderMlfb);
            if (trTuple == null)
            {
                return false;
            }

            var trMatrixEntry = GetMatrixEntry(readerMlfb, antennaMlfb, transponderMlfb);
            if (trMatrixEntry == null)
            {
                return false;
            }

            return ServiceWrapper.GetTagData(readerMlfb, antennaMlfb, transponderMlfb) != null;
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The starting value is false, so clearing the reader or the transponder hides the
            // page again instead of leaving it shown.
            var show = false;
            var readerMlfb = RfidStructureHelper.GetReaderMlfbOption(model);
            var transponderMlfb = RfidStructureHelper.GetTransponderMlfbOption(model);
            var fieldDataPage = UserSelectionStructureHelper.GetPage(model, "FieldDataPage");
            if (readerMlfb.HasValue && transponderMlfb.HasValue)
            {
                // The antenna is looked up only when both a reader and a transponder are set.
                var antennaMlfb = GetAntennaMlfb(model);
                show = CheckReaderTransponderCombinationForFieldData(readerMlfb.Value, antennaMlfb, transponderMlfb.Value);
            }

            // Visibility is assigned on every call, so the page always reflects the latest
            // selection.
            fieldDataPage.Visible = show;
        }
    }
}
