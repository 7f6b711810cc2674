/*
 * Typed load record that holds both input groups at once. IsSimulationBasedOnLoadClass records
 * which of LoadTypeInputs and LoadClassInputs the simulation is based on.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class LoadState : ILoadInputs
    {
        public bool IsSimulationBasedOnLoadClass { get; set; }
        public LoadTypeInputs LoadTypeInputs { get; set; }
        public LoadClassInputs LoadClassInputs { get; set; }
    }
}
