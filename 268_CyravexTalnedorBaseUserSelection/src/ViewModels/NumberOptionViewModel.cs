using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    /// <summary>
    /// Kapselt die Verbindung zur Zahlen-Option.
    /// </summary>
    public class NumberOptionViewModel : OptionalValueViewModelBase
    {
        private readonly string _optionName;
        private UserSelectionConfiguratorOptionalInt _optionModel;

        /// <summary>
        /// Initialisiert eine neue Instanz der NumberOptionViewModel Klasse.
        /// </summary>
        /// <param name="core">Die Kerndatenstruktur des Dokumentmoduls.</param>
        /// <param name="compositionModel">Die Komposition.</param>
        /// <param name="optionName">Der Name der Option.</param>
        /// <param name="displayType">Der Darstellungstyp.</param>
        public NumberOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName, NumberOptionDisplayTypes displayType)
            : base(core, compositionModel)
        {
            DisplayType = displayType;
            _optionName = optionName;
        }

        /// <summary>
        /// Ruft die Darstellungsart der Option ab. (z.B. Als Spinner oder Liste)
        /// </summary>
        public NumberOptionDisplayTypes DisplayType { get; private set; }

        /// <summary>
        /// Ruft ab ob die dieses Element aktiv sein soll!
        /// </summary>
        public bool IsActive
        {
            get { return _optionModel.Active; }
        }

        /// <summary>
        /// Ruft den Maximalwert der Zahl ab.
        /// </summary>
        public int MaxValue
        {
            get { return _optionModel.MaxValue; }
        }

        /// <summary>
        /// Ruft den Minimalwert der Zahl ab.
        /// </summary>
        public int MinValue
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
        public int? SelectedValue
        {
            get
            {
                // Dereferences _optionModel without a null check, so it is valid only between
                // Refresh and Reset.
                if (!_optionModel.HasValue)
                {
                    return null;
                }

                return _optionModel.Value;
            }
            set
            {
                // Writes while no model is bound are ignored. Unlike the double option, no
                // rounding happens and Status is not raised here.
                if (_optionModel == null)
                {
                    return;
                }

                if (value.HasValue)
                {
                    // The value is passed on unchanged; enforcing MinValue and MaxValue is left to
                    // the model or the view.
                    _optionModel.Value = value.Value;
                }
                else
                {
                    _optionModel.ClearValue();
                }
            }
        }

        /// <summary>
        /// Ruft ab ob die Option sichtbar ist.
        /// </summary>
        public bool ShowOption
        {
            get { return _optionModel.Visible; }
        }

        /// <summary>
        /// Aktualisiert den Zustand des Views.
        /// </summary>
        protected override void RaisePropertiesChanged()
        {
            OnPropertyChanged(nameof(SelectedValue));
            OnPropertyChanged(nameof(ShowOption));
            OnPropertyChanged(nameof(MaxValue));
            OnPropertyChanged(nameof(MinValue));
            OnPropertyChanged(nameof(IsActive));
            base.RaisePropertiesChanged();
        }

        /// <summary>
        /// Stellt das Control wieder her.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            _optionModel = RefreshOptionInt(_optionModel, _optionName, RefreshOption);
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
            // Detach first, then base.Reset, as in DoubleOptionViewModel.
            _optionModel = ResetOptionInt(_optionModel, RefreshOption);
            base.Reset();
        }
    }
}
