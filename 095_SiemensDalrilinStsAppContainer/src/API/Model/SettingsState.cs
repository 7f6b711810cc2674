/*
 * Holds the chosen system of units and language as plain strings; it is the SettingsState part of
 * SimulationState and implements ISettings.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class SettingsState : ISettings
    {
        public string SystemOfUnits { get; set; }
        public string Language { get; set; }
    }
}
