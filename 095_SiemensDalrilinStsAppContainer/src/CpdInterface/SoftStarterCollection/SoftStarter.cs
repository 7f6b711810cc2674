/*
 * Holds the data of one soft starter. Most values are wrapped in CpdReadonlyElement, while the
 * real starting time, family and description are plain values.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection
{
    public class SoftStarter : ISoftStarter
    {
        /// <summary>
        /// The null-forgiving initializers only silence nullable warnings, so each element stays
        /// null until a caller assigns it.
        /// </summary>
        public CpdReadonlyElement<string> ArticleNumber { get; set; } = null!;
        public CpdReadonlyElement<int> MaxNumStartsPerHour { get; set; } = null!;
        public CpdReadonlyElement<double> RatedCurrent { get; set; } = null!;
        public double RealStartingTime { get; set; } = 0;
        public CpdReadonlyElement<string> OverloadClass { get; set; } = null!;
        public CpdReadonlyElement<int> ThermalLoadPercentage { get; set; } = null!;
        public CpdReadonlyElement<bool> IsOverloadClassApplicable { get; set; } = null!;
        public CpdReadonlyElement<string> Id { get; set; } = null!;
        public string Family { get; set; }
        public string Description { get; set; }
    }
}
