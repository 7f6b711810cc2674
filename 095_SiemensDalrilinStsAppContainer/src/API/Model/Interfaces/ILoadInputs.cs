/*
 * Holds both the load-type and load-class input sets, with a flag named for the load-class mode.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface ILoadInputs
    {
        public bool IsSimulationBasedOnLoadClass { get; set; }

        public LoadTypeInputs LoadTypeInputs { get; set; }

        public LoadClassInputs LoadClassInputs { get; set; }
    }
}
