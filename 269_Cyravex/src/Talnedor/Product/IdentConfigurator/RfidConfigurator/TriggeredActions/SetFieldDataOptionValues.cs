/*
 * Fills the field-data options from the selected reader, antenna and transponder combination. The
 * values come from a matrix entry, a transponder-reader tuple and tag data looked up through the
 * base class and ServiceWrapper. Execute checks every input and lookup before writing anything, so
 * a call writes either all field values or none.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class SetFieldDataOptionValues : FieldDataTriggeredAction
    {
        public SetFieldDataOptionValues(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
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

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerMlfb = RfidStructureHelper.GetReaderMlfbOption(model);
            // Without both a reader and a transponder, nothing is written. The earlier field
            // values stay as they were rather than being cleared.
            if (!readerMlfb.HasValue)
            {
                return;
            }

            var transponderMlfb = RfidStructureHelper.GetTransponderMlfbOption(model);
            if (!transponderMlfb.HasValue)
            {
                return;
            }

            var antennaMlfb = GetAntennaMlfb(model);
            // The antenna MLFB is passed into all three lookups. The same reader and transponder
            // can therefore give different values for different antennas.
            var matrixEntry = GetMatrixEntry(readerMlfb.Value, antennaMlfb, transponderMlfb.Value);
            if (matrixEntry == null)
            {
                return;
            }

            var transponderTuple = GetTransponderReaderTuple(readerMlfb.Value, antennaMlfb, transponderMlfb.Value);
            if (transponderTuple == null)
            {
                return;
            }

            var tagData = ServiceWrapper.GetTagData(readerMlfb.Value, antennaMlfb, transponderMlfb.Value);
            if (tagData == null)
            {
                return;
            }

            // The chosen reader and transponder are copied into their selected options only after
            // every lookup has succeeded.
            RfidStructureHelper.GetSelectedReaderOption(model).Value = readerMlfb.Value;
            RfidStructureHelper.GetSelectedTransponderOption(model).Value = transponderMlfb.Value;

            var lx = RfidStructureHelper.GetLxOption(model);
            lx.Value = (int)matrixEntry.Lx;
            var ly = RfidStructureHelper.GetLyOption(model);
            // Ly is set equal to Lx, so both read back the same int from the matrix entry.
            ly.Value = lx.Value;
            // B is derived from Ly. For example, Lx 50 gives Ly 50 and B 0.4 × 50 = 20.
            RfidStructureHelper.GetBOption(model).Value = 0.4 * ly.Value;
            // Sa is stored as text built from the tuple's range. For example, a minimum of 10 and
            // a maximum of 40 give "10..40".
            RfidStructureHelper.GetSaOption(model).Value = $"{transponderTuple.MinReadDistance}..{transponderTuple.MaxReadDistance}";
            RfidStructureHelper.GetSgOption(model).Value = (int)matrixEntry.Sg;
            // The remaining read, write and memory values are copied from the tag data unchanged.
            RfidStructureHelper.GetKReadOption(model).Value = tagData.KRead;
            RfidStructureHelper.GetTbyteReadOption(model).Value = tagData.TByteRead;
            RfidStructureHelper.GetKWriteOption(model).Value = tagData.KWrite;
            RfidStructureHelper.GetTbyteWriteOption(model).Value = tagData.TByteWrite;
            RfidStructureHelper.GetMemsizeOption(model).Value = tagData.MemSize;
        }
    }
}
