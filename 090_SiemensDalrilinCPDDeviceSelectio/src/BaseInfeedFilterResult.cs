/*
 * Infeed result that adds the properties Ik1Max and Ik3Max to BaseFilterResult. Every override
 * returns the base output unchanged, so the overrides here add neither value to the CSV row,
 * header or text.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using System.Collections.Generic;
using System.Text;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseInfeedFilterResult : BaseFilterResult
    {
        public double Ik1Max { get; set; }
        public double Ik3Max { get; set; }

        public BaseInfeedFilterResult(BaseInputArgs inputArgs)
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
