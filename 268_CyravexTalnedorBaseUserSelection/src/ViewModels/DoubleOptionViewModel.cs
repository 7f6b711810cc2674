using System;
using Cyravex.ComponentModel;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    /// <summary>
    /// Kapselt die Verbindung zur Zahlen-Option.
    /// </summary>
    public class DoubleOptionViewModel : OptionalValueViewModelBase
    {
        private readonly string _optionName;
        private UserSelectionConfiguratorOptionalDouble _optionModel;

        /// <summary>
        /// Initialisiert eine neue Instanz der DoubleOptionViewModel Klasse.
        /// </summary>
        /// <param name="core">Die Kerndatenstruktur des Dokumentmoduls.</param>
        /// <param name="compositionModel">Die Komposition.</param>
        /// <param name="optionName">Der Name der Option.</param>
        /// <param name="displayType">Der Darstellungstyp.</param>
        /// <param name="unit">Die Einheit der Zahl.</param>
        public DoubleOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName, DoubleOptionDisplayTypes displayType, Unit unit)
            : base(core, compositionModel)
        {
            DisplayType = displayType;
            Unit = unit;
            _optionName = optionName;
        }

        /// <summary>
        /// Ruft die Anzahl der möglichen Nachkommastellen ab.
        /// </summary>
        public int DecimalPlaces
        {
            get { return _optionModel.DecimalPlaces; }
        }

        /// <summary>
        /// Ruft die Darstellungsart der Option ab. (z.B. Als Spinner oder Liste)
        /// </summary>
        public DoubleOptionDisplayTypes DisplayType { get; }

        /// <summary>
        /// Ruft den Maximalwert der Zahl ab.
        /// </summary>
        public double MaxValue
        {
            get { return _optionModel.MaxValue; }
        }

        /// <summary>
        /// Ruft den Minimalwert der Zahl ab.
        /// </summary>
        public double MinValue
        {
            get { return _optionModel.MinValue; }
        }

        /// <summary>
        /// Ruft die verbundene Option ab.
        /// </summary>
        public override UserSelectionConfiguratorOptionalValueBase Option
        {
            get { return _optionModel; }
        }

        /// <summary>
        /// Ruft den Wert der Option ab bzw setzt ihn.
        /// </summary>
        public double? SelectedValue
        {
            get
            {
                // The getter dereferences _optionModel without a null check, so reading it before
                // Refresh or after Reset throws.
                if (!_optionModel.HasValue)
                {
                    return null;
                }

                return _optionModel.Value;
            }
            set
            {
                // The setter ignores writes while no model is bound, for example after Reset.
                if (_optionModel == null)
                {
                    return;
                }

                if (value.HasValue)
                {
                    // Rounded to the option's decimal places; with 2 places, 3.14159 is stored as
                    // 3.14.
                    _optionModel.Value = Math.Round(value.Value, DecimalPlaces);
                }
                else
                {
                    _optionModel.ClearValue();
                }

                // Status depends on the value, so it is raised here; the model change event also
                // raises SelectedValue and the other properties.
                RaisePropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// Ruft ab ob die Option sichtbar ist.
        /// </summary>
        public bool ShowOption
        {
            get { return _optionModel.Visible; }
        }

        /// <inheritdoc />
        public override bool Status
        {
            // Beyond the base rule, zero counts as invalid unless the option allows a null value.
            // Any value whose magnitude is at most double.Epsilon is treated as zero.
            get { return base.Status && (_optionModel.IsNullValueAllowed || Math.Abs(_optionModel.Value) > double.Epsilon); }
        }

        /// <summary>
        /// Ruft die Schrittweite zum Erhöhen und verringern der Zahl ab.
        /// </summary>
        public double StepSize
        {
            // The step is one unit in the last decimal place: 2 places give 0.01 and 0 places give
            // 1. The outer rounding removes the float error of Pow, such as 0.1^3 =
            // 0.0010000000000000002.
            get { return Math.Round(Math.Pow(0.1, DecimalPlaces), DecimalPlaces); }
        }

        /// <summary>
        /// Ruft die angezeigte Einheit ab.
        /// </summary>
        public Unit Unit { get; }

        /// <summary>
        /// Aktualisiert den Zustand des Views.
        /// </summary>
        protected override void RaisePropertiesChanged()
        {
            OnPropertyChanged(nameof(SelectedValue));
            OnPropertyChanged(nameof(ShowOption));
            OnPropertyChanged(nameof(MinValue));
            OnPropertyChanged(nameof(MaxValue));
            OnPropertyChanged(nameof(StepSize));
            OnPropertyChanged(nameof(Status));
            base.RaisePropertiesChanged();
        }

        /// <summary>
        /// Stellt das Control wieder her.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // RefreshOption is passed as the same method group in Refresh and Reset, so the
            // handler that gets detached is equal to the one that was attached.
            _optionModel = RefreshOptionDouble(_optionModel, _optionName, RefreshOption);
            RaisePropertiesChanged();
        }

        private void RefreshOption(object sender, ObjectChangedEventArgs e)
        {
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Setzt die Option zurueck.
        /// </summary>
        public override void Reset()
        {
            // The option model is unbound before base.Reset. Until the next Refresh, reading any
            // property that uses _optionModel throws.
            _optionModel = ResetOptionDouble(_optionModel, RefreshOption);
            base.Reset();
        }
    }
}
