/*
 * Boots one engine per container and hands out the interfaces that callers use against it.
 * Construction runs the boot loader at once and stores both the adapter and an AppInterface built
 * over it. After that, each Get…Interface call builds a new interface object over that single
 * adapter. The numeric helpers look up input elements by id and return NaN when the element is
 * missing or not numeric. GetText forwards to the localization helper.
 */
using Siemens.Dalrilin.Sts.AppContainer.API;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.ConsoleInterface;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Siemens.Dalrilin.Sts.AppContainer.WebInterface;
using STS_3RW.Helpers;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.Sts.AppContainer
{
    public class StsAppContainer
    {
        /// <summary>
        /// Assigning a new adapter affects only interfaces created afterwards, because appInterface
        /// keeps the adapter it was built with.
        /// </summary>
        public EngineAdapter EngineAdapter { get; set; }
        private AppInterface appInterface;
        public string? ContainerCultureName { get; private set; }

        /// <summary>
        /// Uses the BootLoader defaults "en" and "SI" and leaves ContainerCultureName null.
        /// </summary>
        public StsAppContainer()
        {
            StartApp(new BootLoader());
        }

        /// <summary>
        /// Null arguments are passed through as null rather than replaced by the defaults, since C#
        /// default parameter values apply only to omitted arguments.
        /// </summary>
        public StsAppContainer(string? language, string? systemOfUnits)
        {
            StartApp(new BootLoader(language, systemOfUnits));
            ContainerCultureName = language;
        }

        private void StartApp(BootLoader bootLoader)
        {
            EngineAdapter = bootLoader.StartApplication();
            appInterface = new AppInterface(EngineAdapter);
        }

        public ICpdInterface GetCpdInterface(INotificationControl notificationControl, SimulationState? state)
        {
            return new CpdInterface.CpdInterface(EngineAdapter, notificationControl, state);
        }

        public IWebInterface GetWebInterface()
        {
            return new WebInterface.WebInterface(EngineAdapter);
        }

        public IConsoleInterface GetConsoleInterface()
        {
            return new ConsoleInterface.ConsoleInterface(EngineAdapter, appInterface);
        }

        public string GetText(string key, CultureInfo cultureInfo)
        {
            // Only the exact name "zh" is mapped, so a name such as "zh-CN" passes through
            // unchanged.
            if (cultureInfo != null && cultureInfo.Name == "zh") //For now convert to zh-CHS as the app container uses zh
            {
                cultureInfo = new CultureInfo("zh-CHS");
            }

            return LocalizationHelper.GetString(key, cultureInfo);
        }

        public double GetMaximumValue(string elementId)
        {
            // All returns true on an empty element list, so an adapter with no elements also
            // yields NaN.
            if (EngineAdapter.Elements.All(e => e.Id != elementId))
            {
                return double.NaN;
            }

            // An element that exists but is not a NumericInputElement casts to null, and ?? turns
            // that into NaN.
            return (EngineAdapter.Elements.First(e => e.Id == elementId) as global::Sts.Engine.NumericInputElement)?.MaximumValue ?? double.NaN;
        }

        public double GetMinimumValue(string elementId)
        {
            if (EngineAdapter.Elements.All(e => e.Id != elementId))
            {
                return double.NaN;
            }

            return (EngineAdapter.Elements.First(e => e.Id == elementId) as global::Sts.Engine.NumericInputElement)?.MinimumValue ?? double.NaN;
        }

        public double GetNumericElementValue(string elementId)
        {
            if (EngineAdapter.Elements.All(e => e.Id != elementId))
            {
                return double.NaN;
            }

            if (EngineAdapter.Elements.First(e => e.Id == elementId) is not global::Sts.Engine.NumericInputElement element)
            {
                return double.NaN;
            }

            // The value is parsed with the invariant culture, so "1.5" reads as 1.5 under any
            // current culture. An empty or unparsable value returns 0, unlike the NaN returned for
            // a missing or non-numeric element.
            if (!double.TryParse(element.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var val))
            {
                return 0;
            }

            return val;
        }
    }
}
