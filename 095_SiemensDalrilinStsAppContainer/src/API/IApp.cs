/*
 * Declares what a simulation app can do. It can start a simulation or open one from a path. It
 * accepts motor, load, supply, additional-function and application-parameter inputs and changes
 * settings. It can also pick a motor or load from a repository.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;
using Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;

namespace Siemens.Dalrilin.Sts.AppContainer.API
{
    internal interface IApp
    {
        void NewSimulation();

        void InputMotor(Motor motor);

        void InputLoad(Load load);

        void InputEnvironmentAndSupply(EnvironmentAndSupply environmentAndSupply);

        void InputAdditionalFunctions(AdditionalFunctions additionalFunctions);

        void InputApplicationParameters(ApplicationParameters applicationParameters);

        void ChangeSettings(Settings settings);

        void SelectMotorFromRepository();

        void SelectLoadFromRepository();

        /// <summary>
        /// The path arrives as plain text, and nothing here fixes its format.
        /// </summary>
        void OpenSimulation(string path);
    }
}
