/*
 * Base class for field-data actions that look up RFID data for one reader, antenna and transponder
 * combination. Both lookups search a ServiceWrapper list for the first entry whose three article
 * numbers match. GetAntennaMlfb supplies the antenna part from whichever antenna option is
 * visible.
 */
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal abstract class FieldDataTriggeredAction : IdentTriggeredActionBase
    {
        protected FieldDataTriggeredAction(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        protected TransponderReaderMatrixEntry GetMatrixEntry(string readerMlfb, string antennaMlfb, string transponderMlfb)
        {
            // Blank or whitespace antenna numbers become null, so they match entries whose
            // AntennaMlfb is null.
            if (string.IsNullOrWhiteSpace(antennaMlfb))
            {
                antennaMlfb = null;
            }

            // String == is an ordinal, case-sensitive comparison. When no entry matches,
            // FirstOrDefault returns the default value of the entry type.
            return ServiceWrapper.GetTransponderReaderMatrix()
                                 .FirstOrDefault(x =>
                                                 x.ReaderMlfb == readerMlfb
                                                 && x.TransponderMlfb == transponderMlfb
                                                 && x.AntennaMlfb == antennaMlfb);
        }


        protected static string GetAntennaMlfb(IGraph model)
        {
            var givenAntennaOption = RfidStructureHelper.GetAntennaMlfbOption(model);
            var optionalAntennaOption = RfidStructureHelper.GetOptionalAntennaMlfbOption(model);

            // The given antenna wins over the optional one when both are visible. When neither is
            // visible the result is null.
            if (givenAntennaOption.Visible)
            {
                return givenAntennaOption.Value;
            }

            if (optionalAntennaOption.Visible)
            {
                return optionalAntennaOption.GetValueOrDefault();
            }

            return null;
        }

        protected TransponderReaderTuple GetTransponderReaderTuple(string readerMlfb, string antennaMlfb, string transponderMlfb)
        {
            // Applies the same blank-to-null rule as GetMatrixEntry, so both lookups treat a
            // missing antenna alike.
            if (string.IsNullOrWhiteSpace(antennaMlfb))
            {
                antennaMlfb = null;
            }

            return ServiceWrapper.GetTransponderReaderTuples()
                                 .FirstOrDefault(x =>
                                                 x.ReaderMlfb == readerMlfb
                                                 && x.AntennaMlfb == antennaMlfb
                                                 && x.TransponderMlfb == transponderMlfb);
        }
    }
}
