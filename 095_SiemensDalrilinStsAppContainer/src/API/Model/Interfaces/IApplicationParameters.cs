/*
 * Application parameters: a current-limiting switch plus state objects for current limiting and
 * voltage ramp.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface IApplicationParameters
    {
        public bool IsCurrentLimiting { get; set; }

        public CurrentLimitingState CurrentLimiting { get; set; }

        public VoltageRampState VoltageRamp { get; set; }
    }
}
