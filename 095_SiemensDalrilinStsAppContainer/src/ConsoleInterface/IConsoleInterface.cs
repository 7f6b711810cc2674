/*
 * Console-facing entry points: run a calculation from a form DTO, get mocked soft starters, fetch
 * a subset of input elements, and set the load by name.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.Sts.AppContainer.API;
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;
using Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects;

namespace Siemens.Dalrilin.Sts.AppContainer.ConsoleInterface
{
    public interface IConsoleInterface
    {
        void DoCalculation(CalculateFormDto calculateForm);

        IList<SoftStarter> DoMockSimulation();

        InputElements GetElementSubset();

        void SetLoad(string loadType);
    }
}
