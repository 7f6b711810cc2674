/*
 * Wraps the engine's supply and environment list inputs (frequency, voltage, temperature,
 * altitude) for the model layer and seeds them from an environment-and-supply model. The
 * constructor copies the adapter's elements into a list. It then finds each input by its fixed Id
 * and wraps it in a CpdListInputElement. Values are written only after all four wrappers exist,
 * because the altitude step reads the wrapped element's unit. With no engine elements the
 * properties stay null. With a null model they are wrapped but left unset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sts.Engine.VirtualUI;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.EnvironmentAndSupplyConfiguration
{
    /// <summary>
    /// Connects the model layer with the Environment and supply configuration
    /// </summary>
    public class EnvironmentAndSupplyConfigurator : IEnvironmentAndSupplySimulation
    {
        /// <summary>
        /// List of engine elements
        /// </summary>
        private readonly List<InputElementBase> stsElements;

        /// <summary>
        /// Gets the frequency.
        /// </summary>
        /// <value>
        /// The frequency.
        /// </value>
        public CpdListInputElement Frequency { get; private set; }

        /// <summary>
        /// Gets the voltage.
        /// </summary>
        /// <value>
        /// The voltage.
        /// </value>
        public CpdListInputElement Voltage { get; private set; }

        /// <summary>
        /// Gets the temperature.
        /// </summary>
        /// <value>
        /// The temperature.
        /// </value>
        public CpdListInputElement Temperature { get; private set; }

        /// <summary>
        /// Gets the altitude.
        /// </summary>
        /// <value>
        /// The altitude.
        /// </value>
        public CpdListInputElement Altitude { get; private set; }

        public EnvironmentAndSupplyConfigurator(IEngineAdapter engineAdapter,
                                                INotificationService notificationService,
                                                IEnvironmentAndSupply environmentAndSupply)
        {
            if (engineAdapter == null)
            {
                throw new ArgumentNullException(string.Empty);
            }

            // ToList copies the element sequence once, so elements the adapter adds later are not
            // seen by the lookups below.
            stsElements = engineAdapter.Elements.ToList();

            InstantiateEnvironmentAndSupplyElements(environmentAndSupply);
        }

        /// <summary>
        /// Instantiate EnvironmentAndSupply parameters
        /// </summary>
        /// <param name="environmentAndSupply"> Interface of Environment And Supply</param>
        private void InstantiateEnvironmentAndSupplyElements(IEnvironmentAndSupply environmentAndSupply)
        {
            // An empty element list leaves all four properties null.
            if (!stsElements.Any())
            {
                return;
            }

            // Ids must match exactly; a matching element that is not a ListInputElement makes the
            // cast throw InvalidCastException.
            Frequency = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Supply.FrequencyElement"));
            Voltage = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Supply.VoltageElement"));
            Temperature = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Environment.TemperatureElement"));
            Altitude = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Environment.AltitudeElement"));

            if (environmentAndSupply == null)
            {
                return;
            }

            // Frequency and voltage are cast to int, so they are written as whole numbers.
            // Temperature is formatted with the invariant culture, so its decimal separator does
            // not depend on the machine's culture.
            Frequency.Value = ((int)environmentAndSupply.Frequency).ToString();
            Voltage.Value = ((int)environmentAndSupply.Voltage).ToString();
            Temperature.Value = environmentAndSupply.MaximumAmbientTemperature.ToString(CultureInfo.InvariantCulture);
            // Only a unit of exactly "m" converts the site altitude; any other unit gets the fixed
            // string "3281".
            Altitude.Value = Altitude.Unit.Equals("m") ? SetAltitude(environmentAndSupply.SiteAltitude) : "3281";
        }

        /// <summary>
        /// Sets the altitude.
        /// </summary>
        /// <param name="siteAltitude">The site altitude.</param>
        private static string SetAltitude(double siteAltitude)
        {
            // Rounds up to the next 500 step: index tries 4500, 4000, down to 1000 and returns the
            // step above the first one exceeded, so 1200 gives "1500" and 4600 gives "5000".
            for (var index = 4500; index > 500; index -= 500)
            {
                if (siteAltitude > index)
                {
                    return (index + 500).ToString();
                }
            }

            // Altitudes of 1000 or less, negative values and NaN exceed no step and give "1000".
            return "1000";
        }
    }
}
