/*
 * Pairs an optional converter series id with an optional rated power and a frame size, all set
 * once by the constructor; without an Equals override, instances compare by reference.
 */
using System;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class ConverterDataForSeriesCombination
    {
        public int? SeriesId { get; }

        public SZDouble? RatedPower { get; }

        public string FrameSize { get; }

        public ConverterDataForSeriesCombination(int? seriesId, SZDouble? ratedPower, string frameSize)
        {
            SeriesId = seriesId;
            RatedPower = ratedPower;
            FrameSize = frameSize;
        }
    }
}
