/*
 * Manages a per-module override of a calculated current sum. Subclasses supply the calculated
 * Value. This base keeps an on/off flag and an override rounded to one decimal, and mirrors both
 * into the module property named by the key passed in. GetChangedProperties reports how that
 * property differs from an original article. Text always shows the calculated sum, not the
 * override, and Refresh re-raises it so the view picks up a new calculation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal abstract class ModifiedLoadCurrentSumViewModelBase : ViewModelBase
    {
        private readonly string _modifiedSumPropertyKey;
        private readonly ILocaleAppComponent _localeAppComponent;
        private bool _hasModified;
        private double _modifiedValue;
        protected readonly IDc24VoltCalculationService CalculationService;
        protected readonly ISolutionGraph Graph;
        protected readonly Module Module;

        public abstract double Value { get; }

        protected ModifiedLoadCurrentSumViewModelBase(
            ILocaleAppComponent localeAppComponent,
            IDc24VoltCalculationService calculationService,
            ISolutionGraph graph,
            Module module,
            string modifiedSumPropertyKey)
        {
            _modifiedSumPropertyKey = modifiedSumPropertyKey;
            _localeAppComponent = localeAppComponent;
            CalculationService = calculationService;
            Graph = graph;
            Module = module;

            // Setting HasModified to true runs its setter, which first writes the rounded
            // calculated sum. The next line then loads the stored number, so the stored override
            // wins. For example, with a stored "2.5" and a calculated 1.23, the property briefly
            // holds "1.2" and then "2.5".
            var modifiedSum = module.GetProperty(_modifiedSumPropertyKey);
            HasModified = null != modifiedSum;
            if (HasModified)
            {
                ModifiedValue = Convert.ToDouble(modifiedSum, CultureInfo.InvariantCulture);
            }
        }

        public bool HasModified
        {
            get { return _hasModified; }
            set
            {
                if (value == _hasModified) return;
                _hasModified = value;

                // Switching off removes the property from the module, but _modifiedValue keeps its
                // last number.
                if (false == value)
                {
                    Module.RemoveProperty(_modifiedSumPropertyKey);
                }
                else
                {
                    // Switching on starts the override from the displayed rounded sum and always
                    // writes it to the module, even when it equals the kept value.
                    ModifiedValue = RoundTo1Digit();
                    Module.SetProperty(_modifiedSumPropertyKey, ModifiedValue.ToString(CultureInfo.InvariantCulture), true);
                }

                RaisePropertyChanged(nameof(HasModified));
            }
        }

        public double ModifiedValue
        {
            get { return _modifiedValue; }
            set
            {
                // Input is rounded to one decimal before the comparison, so 2.46 and 2.54 both
                // become 2.5. A value that rounds to the current one writes nothing and raises no
                // change.
                value = Math.Round(value, 1);
                if (value.Equals(_modifiedValue)) return;
                _modifiedValue = value;
                Module.SetProperty(_modifiedSumPropertyKey, value.ToString(CultureInfo.InvariantCulture), true);
                RaisePropertyChanged(nameof(ModifiedValue));
            }
        }

        public string Text => RoundTo1Digit().ToString(_localeAppComponent.CurrentCulture);

        private static KeyValuePair<string, object> CreatePair(string key, string value)
        {
            return new KeyValuePair<string, object>(key, value);
        }

        /// <param name="originalArticle">To be able to access the base value of properties just enough.</param>
        public IEnumerable<KeyValuePair<string, object>> GetChangedProperties(Article originalArticle)
        {
            var originalValue = originalArticle.GetProperty(_modifiedSumPropertyKey);
            var isOriginalSet = null != originalValue;

            if (false == isOriginalSet && HasModified)
            {
                yield return CreatePair(_modifiedSumPropertyKey, ModifiedValue.ToString(CultureInfo.InvariantCulture));
            }
            else if (isOriginalSet && HasModified)
            {
                // The comparison is numeric, so an original "2.50" and an override of 2.5 count as
                // unchanged.
                var originalDblValue = Convert.ToDouble(originalValue, CultureInfo.InvariantCulture);
                if (Math.Abs(ModifiedValue - originalDblValue) > 0)
                {
                    yield return CreatePair(_modifiedSumPropertyKey, ModifiedValue.ToString(CultureInfo.InvariantCulture));
                }
            }
            else if (isOriginalSet && !HasModified)
            {
                yield return CreatePair(_modifiedSumPropertyKey, null);
            }
        }

        private double RoundTo1Digit()
        {
            // Each comparison reads Value again, so subclasses recalculate up to three times per
            // call.
            if (Value <= 0) return 0;
            // A positive sum never displays as 0: 0.03 gives 0.1. Above 0.1, midpoints round away
            // from zero, so 0.25 gives 0.3.
            if (Value <= 0.1) return 0.1;
            return Math.Round(Value, 1, MidpointRounding.AwayFromZero);
        }

        protected static bool HasDc24VoltType(NetworkInterface networkInterface)
        {
            if (networkInterface.NetworkType != "Dc24Volt") return false;
            // Both checks must pass. A missing or non-string Dc24VoltInterfaceType property yields
            // null from the cast and fails the check.
            return networkInterface.GetProperty("Dc24VoltInterfaceType") as string == "Dc24Volt2L";
        }

        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(Text));
        }
    }
}
