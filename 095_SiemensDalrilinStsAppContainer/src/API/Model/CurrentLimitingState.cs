/*
 * Mutable pair of starting-current limits, one relative and one absolute, both doubles; nothing
 * here keeps them consistent with each other. It is the CurrentLimiting part of
 * ApplicationParametersState.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class CurrentLimitingState : ICurrentLimiting
    {
        public double RelativeStartingCurrentLimit { get; set; }
        public double AbsoluteStartingCurrentLimit { get; set; }
    }
}
