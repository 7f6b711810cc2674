/*
 * Typed inputs for a load-class simulation: the class as a string, the estimated starting time as
 * a double, and a RelativeStartingCurrentLimit enum value. LoadState holds it beside
 * LoadTypeInputs.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class LoadClassInputs : ILoadClassInputs
    {
        public string LoadClass { get; set; }
        public double EstimatedStartingTime { get; set; }
        public RelativeStartingCurrentLimit RelativeStartingCurrentLimit { get; set; }
    }
}
