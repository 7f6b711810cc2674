/*
 * Wraps an engine object so callers can reach it by string names and through .NET events. The
 * constructor copies the engine's input elements, re-raises four engine events, and fills two
 * name-keyed tables: one update function and one decimal-digit function per suitable element, plus
 * a fixed set of named functions. Invoke and InvokeMany look a name up among actions first, then
 * among functions, and run it with a string argument. Each element property change is raised as an
 * event and also appended to EngineUpdates, which keeps growing until Dispose clears it. Dispose
 * empties the tables and disposes the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;
using Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects;
using Sts.Engine;
using STS_3RW.Helpers;

namespace Siemens.Dalrilin.Sts.AppContainer.Middleware
{
    /// <inheritdoc />
    /// <summary> Adapter class that abstracts connection to STS engine and provides platform agnostic interface for layout to interact with it </summary>
    public class EngineAdapter : IEngineAdapter
    {
        #region Fields

        private bool isDisposed;
        private readonly StsEngine stsEngine;
        private readonly CultureInfo culture;


        // Imitation of engine's callback to JS-code,
        // in order to make JsCallback find approptiate action\function by it's string identifier
        private readonly Dictionary<string, Action<string>> registeredActions;
        /// <summary>
        /// Holds every function, including those added through RegisterFunction; names must be
        /// unique because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private readonly Dictionary<string, Func<string, object[]>> registeredFunctions;

        #endregion

        #region Properties

        /// <inheritdoc />
        public string Handle { get; set; }

        /// <inheritdoc />
        public IEnumerable<InputElementBase> Elements { get; }

        /// <inheritdoc />
        public IList<EntityChanged> EngineUpdates { get; }

        #endregion

        #region Events

        /// <inheritdoc />
        public event EventHandler<EntityChanged> EnginePropertyChanged;

        /// <inheritdoc />
        public event EventHandler FilterHappened;

        /// <inheritdoc />
        public event EventHandler NewSimulationHappened;

        /// <inheritdoc />
        public event EventHandler CalculationModelChanged;

        /// <inheritdoc />
        public event EventHandler LanguageChanged;

        #endregion

        #region Constructors

        /// <inheritdoc />
        public EngineAdapter(StsEngine engine)
        {
            // A new GUID string for each adapter, passed as the sender of all re-raised events so
            // listeners can tell adapters apart.
            Handle = Guid.NewGuid().ToString();
            culture = DoubleExtensions.Culture;
            stsEngine = engine ?? throw new ArgumentNullException(string.Empty);
            Elements = engine.GetAllInputElements().Select(e => e as InputElementBase).ToList();
            // The engine's sender and event arguments are dropped; subscribers receive only Handle
            // and an empty EventArgs.
            stsEngine.FilterHappened += (s, a) => FilterHappened?.Invoke(Handle, new EventArgs());
            stsEngine.CalculationModelChanged += (s, a) => CalculationModelChanged?.Invoke(Handle, new EventArgs());
            stsEngine.NewSimulationEvent += (s, a) => NewSimulationHappened?.Invoke(Handle, new EventArgs());
            stsEngine.LanguageChangedEvent += (s, a) => LanguageChanged?.Invoke(Handle, new EventArgs());

            // The collections must be created before RegisterAndSubscribeAll, which adds to them,
            // and that call must come after Elements is set, since it iterates it.
            EngineUpdates = new List<EntityChanged>();
            registeredActions = new Dictionary<string, Action<string>>();
            registeredFunctions = new Dictionary<string, Func<string, object[]>>();
            this.RegisterAndSubscribeAll();
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public object GetStarterInfo(string starterId)
        {
            return stsEngine.GetBasicStarterInfo(starterId);
        }

        /// <summary> Method to subscribe on PropertyChanged event and bubble them as <see cref="EngineUpdates"/> </summary>
        private void SubscribePropertyChanged(INotifyPropertyChanged element)
        {
            element.PropertyChanged += (sender, args) =>
            {
                // Each change creates two separate EntityChanged objects with the same element and
                // camel-cased name, for example "Value" becomes "value"; the event is raised
                // before the record is stored.
                EnginePropertyChanged?.Invoke(Handle, new EntityChanged((InputElementBase)element, this.ConvertToCamelCase(args.PropertyName)));
                this.EngineUpdates.Add(new EntityChanged((InputElementBase)element, this.ConvertToCamelCase(args.PropertyName)));
            };
        }


        private void RegisterAndSubscribeAll()
        {
            foreach (var element in this.Elements)
            {
                this.RegisterUpdateFunction(element);
                // The as cast yields null for non-numeric elements, and the called method returns
                // early for those.
                this.RegisterDecimalDigitCalculatorFunction(element as NumericInputElement);
                this.SubscribePropertyChanged(element);
            }

            this.RegisterFunction("NewSimulation", s =>
            {
                stsEngine.NewSimulationRequest();
                // Through RegisterFunction this object is wrapped in a one-element array, so
                // Invoke reports success once the request returns.
                return new object();
            });

            this.RegisterFunction("GetAllInputElements", s => this.Elements);

            this.RegisterFunction("GetStarterInfo", s => stsEngine.GetBasicStarterInfo(s));

            this.RegisterFunction("GetReportContent", s => stsEngine.GetReportContent());

            this.RegisterFunction("GetStarterInfoForComparison", s => stsEngine.GetStarterInfo(s));

            // Registered last, after all per-element and engine functions.
            this.RegisterUIReadyAction();
        }

        /// <inheritdoc />
        public void RegisterAction(string name, Action<string> action)
        {
            this.registeredActions.Add(name, action);
        }

        /// <inheritdoc />
        public void RegisterFunction(string name, Func<string, object> func)
        {
            // Wrapping means SearchAndInvokeFunction returns a non-null array even when func
            // returns null, so Invoke counts any call reached through this method as successful
            // unless it throws.
            this.RegisterFunctionArrayResult(name, _ => new[] {func.Invoke(_)});
        }

        /// <summary> Method to create update-callback function </summary>
        private void RegisterUpdateFunction(InputElementBase element)
        {
            // Read-only elements get no "Update.{Id}" function, so Invoke with that name returns
            // false.
            if (element.ReadOnly) return;
            this.RegisterFunctionArrayResult($"Update.{element.Id}", s =>
            {
                // Any exception from UpdateValue is swallowed and becomes a null result, which
                // Invoke reports as false and which stops InvokeMany.
                try
                {
                    element.UpdateValue(s);
                    return new object[] {element};
                }
                catch
                {
                    return null;
                }
            });
        }

        /// <inheritdoc />
        public void RegisterFunctionArrayResult(string name, Func<string, object[]> func)
        {
            this.registeredFunctions.Add(name, func);
        }

        /// <summary> Method to create calculate-callback function </summary>
        private void RegisterDecimalDigitCalculatorFunction(NumericInputElement element)
        {
            if (element is null)
                return;
            var functionName = "CalculateAllowedNumberOfDecimalDigits." + element.Id;

            // Uses the element's CalculateAllowedDecimalDigits delegate when one is set, passing
            // the parsed number; otherwise returns the fixed AllowedDecimalDigits.
            this.RegisterFunction(functionName,
                l => 
                    element.CalculateAllowedDecimalDigits is {} alternativeFunction 
                    ? alternativeFunction(ConvertToDouble(l)) 
                    : element.AllowedDecimalDigits);
        }

        private void RegisterUIReadyAction()
        {
            // GetCommandLineArgs includes the program path as its first entry, so this is true
            // only when at least one real argument was passed.
            this.RegisterFunction("UIReady", _ => Environment.GetCommandLineArgs().Length > 1);
        }

        private double ConvertToDouble(string value)
        {
            // Parses with the culture taken from DoubleExtensions; text that does not parse, such
            // as "abc", becomes 0.
            var parseSuccess = double.TryParse(value, NumberStyles.Float, this.culture, out var doubleValue);
            return parseSuccess ? doubleValue : default;
        }

        private string ConvertToCamelCase(string input)
        {
            // Lowercases only the first character: "AllowedDecimalDigits" becomes
            // "allowedDecimalDigits".
            return input.Substring(0, 1).ToLowerInvariant() + input.Substring(1, input.Length - 1);
        }

        /// <inheritdoc />
        public bool Invoke(string id, string data)
        {
            // Actions are checked first, so a name registered as both an action and a function
            // runs only the action.
            if (this.SearchAndInvokeAction(id, data))
                return true;
            if (this.SearchAndInvokeFunction(id, data) != null)
                return true;
            return false;
        }

        /// <inheritdoc />
        public bool InvokeMany(IList<UserAction> userActivity)
        {
            // A null list throws, while an empty list returns true.
            if (userActivity is null) throw new ArgumentNullException(string.Empty);
            // Stops at the first entry that fails; earlier entries stay applied and later ones are
            // not run.
            foreach (var action in userActivity)
            {
                var success = this.Invoke(action.Action, action.Value);
                if (!success) return false;
            }

            return true;
        }

        /// <inheritdoc />
        public bool SearchAndInvokeAction(string actionId, string value)
        {
            if (!this.registeredActions.TryGetValue(actionId, out var action))
            {
                return false;
            }

            action.Invoke(value);
            return true;
        }

        /// <inheritdoc />
        public object SearchAndInvokeFunction(string functionId, string value)
        {
            // An unknown id returns null, which Invoke treats as failure.
            return !this.registeredFunctions.TryGetValue(functionId, out var func) ? null : func.Invoke(value);
        }

        private void ClearAllCallbacks()
        {
            this.registeredActions.Clear();
            this.registeredFunctions.Clear();
        }

        #region IDisposable implementation

        /// <inheritdoc />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // After the first call, further calls do nothing.
            if (this.isDisposed) return;

            if (disposing)
            {
                this.ClearAllCallbacks();
                this.Elements.ToList().Clear();
                this.EngineUpdates.Clear();
                // The adapter owns the engine passed to its constructor, so disposing the adapter
                // disposes that engine too.
                this.stsEngine.Dispose();
            }

            this.isDisposed = true;
        }

        #endregion

        #endregion
    }
}
