/*
 * Drives the engine from a flat form and reads results back. DoCalculation turns a
 * CalculateFormDto into input objects and passes them to AppInterface in a fixed order. The other
 * methods read elements straight from the EngineAdapter's element list by id. The adapter and
 * AppInterface are both injected, so reads reflect DoCalculation's effects only when that
 * AppInterface wraps the same engine.
 */
using Siemens.Dalrilin.Sts.AppContainer.API;
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.ConsoleInterface
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class ConsoleInterface : IConsoleInterface
    {
        private readonly EngineAdapter engineAdapter;
        private readonly AppInterface appInterface;
        public ConsoleInterface(EngineAdapter engineAdapter, AppInterface appInterface)
        {
            this.engineAdapter = engineAdapter;
            this.appInterface = appInterface;
        }
        

        public void DoCalculation(CalculateFormDto calculateForm)
        {
            // A null form throws before anything is sent to the engine.
            if (calculateForm is null)
            {
                throw new System.ArgumentNullException(string.Empty);
            }

            // Groups are sent in a fixed order: environment and supply, motor, load, application
            // parameters, then additional functions. Each AppInterface call sends its commands at
            // once, so an exception partway through leaves the earlier groups applied.
            appInterface.InputEnvironmentAndSupply(new EnvironmentAndSupply(
                                            calculateForm.frequency,
                                            calculateForm.operationalVoltage,
                                            calculateForm.maxAmbientTemperature,
                                            calculateForm.siteAltitude));

            // ToLower makes a form value of "False" match the exact "false" test in
            // AppInterface.InputMotor, and a null field throws NullReferenceException here.
            // ratedValue is passed as the one rated value.
            appInterface.InputMotor(new Motor(calculateForm.autoSelectionViaRatedCurrent.ToLower(),
                                                    calculateForm.ratedValue,
                                                    calculateForm.numberOfPoles,
                                                    calculateForm.usedServiceFactor));

            ILoadBuilder loadBuilder = new LoadBuilder();
            // bool.Parse accepts "true" or "false" in any case, with surrounding spaces allowed.
            // It throws FormatException for any other text and ArgumentNullException for null. The
            // torque percentage is passed empty, so a load-type load carries no percentage.
            appInterface.InputLoad(loadBuilder.BuildDefaultLoad(
                                                bool.Parse(calculateForm.simulationBasedOnLoadClass),
                                                calculateForm.loadClass,
                                                calculateForm.estimatedStartingTime,
                                                calculateForm.loadType,
                                                string.Empty));

            appInterface.InputApplicationParameters(new ApplicationParameters(
                                                        calculateForm.isCurrentLimiting.ToLower(),
                                                        calculateForm.startingVoltage,
                                                        calculateForm.rampUpTime,
                                                        calculateForm.relativeStartingCurrentLimit));

            appInterface.InputAdditionalFunctions(new AdditionalFunctions(calculateForm.overloadProtection,
                                                                        calculateForm.numberOfStarts,
                                                                        calculateForm.onPeriod));

        }


        public InputElements GetElementSubset()
        {
            // Elements must be a List<InputElementBase> at runtime for this cast to work.
            var allElements = (List<InputElementBase>)engineAdapter.Elements;

            // The ids are AppInterface's command names without the "Update." prefix: the command
            // "Update.DataTab.Supply.VoltageElement" pairs with the id
            // "DataTab.Supply.VoltageElement". A missing id leaves its property null, and a found
            // element of another type throws InvalidCastException.
            return new InputElements
            {
                TemperatureElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Environment.TemperatureElement"),
                AltitudeElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Environment.AltitudeElement"),

                VoltageElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Supply.VoltageElement"),
                FrequencyElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Supply.FrequencyElement"),

                AutoSelectionViaRatedCurrentElement = (BooleanInputElement)allElements.Find(el => el.Id == "DataTab.Motor.AutoSelectionViaRatedCurrent"),

                RatedPowerElement = (NumericInputElement)allElements.Find(el => el.Id == "DataTab.Motor.RatedPowerElement"),
                RatedCurrentElement = (NumericInputElement)allElements.Find(el => el.Id == "DataTab.Motor.RatedCurrentElement"),
                NumberOfPolesElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Motor.NumberOfPolesElement"),
                UsedServiceFactorElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Motor.UsedServiceFactorElement"),

                LoadTypeElement = (ListInputElement)allElements.Find(el => el.Id == "DataTab.Load.LoadTypeElement"),
                LoadClassType = (ListInputElement)allElements.Find(el=>el.Id=="DataTab.Load.LoadClassTypeElement")
            };
        }

        /// <summary>
        /// Reads the soft starters the engine lists for the inputs it holds, without sending any
        /// input; each carries the engine's current real starting time.
        /// </summary>
        public IList<SoftStarter> DoMockSimulation()
        {
            var allElements = (List<InputElementBase>)engineAdapter.Elements;
            // If either element is missing, Find returns null and the loop or the constructor call
            // throws NullReferenceException.
            var starters = (CollectionElement<SoftStarterElement>)allElements.Find(el => el.Id == "SelectionTab.SoftStarters");
            // This is the same id that AppInterface.InputLoad addresses as
            // "Update.GraphTab.RealStartingTime" for a class-based load.
            var realStartingTime = (NumericInputElement)allElements.Find(el => el.Id == "GraphTab.RealStartingTime");

            var result = new List<SoftStarter>();
            // An empty starter collection yields an empty list, and the one real-starting-time
            // value is copied onto every starter.
            foreach (var starter in starters.Value)
            {
                result.Add(new SoftStarter(starter.ArticleNumber.Value, starter.MaxNumStartsPerHour.Value, starter.OverloadClass.Value,
                                           starter.RatedCurrent.Value, starter.ThermalLoadPercentage.Value, realStartingTime.Value));
            }

            return result;
        }

        public void SetLoad(string loadType)
        {
            var allElements = (List<InputElementBase>)engineAdapter.Elements;
            ILoadBuilder loadBuilder = new LoadBuilder();
            // loadType must equal one item's Value, and it is that item's Key that the Load
            // carries to the engine.
            var loadTypeCode = ((ListInputElement)allElements.Find(el => el.Id == "DataTab.Load.LoadTypeElement")).Items.Find(l => l.Value == loadType);

            // The torque percentage "100" is stored in the Load, but on this path
            // AppInterface.InputLoad sends only the flag and LoadCurveType.
            Load load = loadBuilder.BuildLoadBasedOnLoadType(loadTypeCode.Key, "100");
            appInterface.InputLoad(load);
        }


    }
}
