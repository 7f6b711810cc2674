/*
 * IEC infeed result derived directly from BaseFilterResult, so unlike BaseInfeedFilterResult it
 * has no Ik1Max or Ik3Max. Every override returns the base output unchanged, so its result lists,
 * CSV row, header and text are those of BaseFilterResult.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using System.Collections.Generic;
using System.Text;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecInfeedFilterResult : BaseFilterResult
    {
        public IecInfeedFilterResult(BaseInputArgs inputArgs)
            : base(inputArgs)
        {
        }

        public override IList<ResultItemList> GetResultItemLists()
        {
            return base.GetResultItemLists();
        }

        public override StringBuilder GetCsv()
        {
            return base.GetCsv();
        }

        public override StringBuilder GetCsvHeader()
        {
            return base.GetCsvHeader();
        }

        public override string ToString(bool deep)
        {
            return base.ToString(deep);
        }
    }
}
