/*
 * Soft starter record. Its displayable fields are CpdReadonlyElement wrappers around string, int,
 * double and bool values, while the real starting time, description and family are plain values.
 * Every property has a setter, so whole wrappers can be replaced.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection
{
    public interface ISoftStarter
    {
        CpdReadonlyElement<string> Id { get; set; }

        CpdReadonlyElement<string> ArticleNumber { get; set; }

        CpdReadonlyElement<int> MaxNumStartsPerHour { get; set; }

        CpdReadonlyElement<double> RatedCurrent { get; set; }

        /// <summary>
        /// A plain double, unlike the wrapped RatedCurrent beside it.
        /// </summary>
        double RealStartingTime { get; set; }

        CpdReadonlyElement<string> OverloadClass { get; set; }

        CpdReadonlyElement<int> ThermalLoadPercentage { get; set; }

        CpdReadonlyElement<bool> IsOverloadClassApplicable { get; set; }

        string Description { get; set; }

        string Family { get; set; }
    }
}
