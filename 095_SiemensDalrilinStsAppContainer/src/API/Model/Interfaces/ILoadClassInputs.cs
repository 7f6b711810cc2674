/*
 * Load-class inputs: a class name as text, a starting time as a double, and an ordinal
 * current-limit enum.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface ILoadClassInputs
    {
        public string LoadClass { get; set; }
        public double EstimatedStartingTime { get; set; }
        public RelativeStartingCurrentLimit RelativeStartingCurrentLimit { get; set; }
    }
}
