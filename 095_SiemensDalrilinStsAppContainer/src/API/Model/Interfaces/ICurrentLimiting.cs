/*
 * Starting current limit held in relative and absolute form as independent doubles.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface ICurrentLimiting
    {
        public double RelativeStartingCurrentLimit { get; set; }

        public double AbsoluteStartingCurrentLimit { get; set; }
    }
}
