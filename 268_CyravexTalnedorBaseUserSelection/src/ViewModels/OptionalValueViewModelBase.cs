using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    /// <summary>
    /// Basisklasse fuer ViewModels, die eine <see cref="UserSelectionConfiguratorOptionalValueBase"/> enthalten.
    /// </summary>
    public abstract class OptionalValueViewModelBase : CompositionViewModel
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="OptionalValueViewModelBase"/> Klasse.
        /// </summary>
        /// <param name="core">Die Kern-Datenstruktur.</param>
        /// <param name="compositionModel">Die <see cref="UserSelectionConfiguratorComposition"/>.</param>
        protected OptionalValueViewModelBase(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
            : base(core, compositionModel)
        {
            // CanExecute reads ShowResetAction, and that property raises no change notification,
            // so the command state is only re-queried when the command asks again.
            ResetCommand = new DelegateCommand(OnResetCommandExecute, OnResetCommandCanExecute);
        }

        /// <summary>
        /// Ruft die Mehrsprachigkeits-Id ab.
        /// </summary>
        public override string AutomationId
        {
            // Overrides the composition's TreeId with the option's TreeId. Reading it throws while
            // Option is null.
            get { return Option.TreeId; }
        }

        /// <summary>
        /// Ruft den Fehlerzustand der Option ab.
        /// </summary>
        public string ErrorState
        {
            get { return Option.ErrorState; }
        }

        /// <summary>
        /// Ruft die Ueberschrift oder Fehlermeldung der Option ab.
        /// </summary>
        public string Header
        {
            get { return Option.Header; }
        }

        /// <summary>
        /// Ruft die Beschreibung/Hinweise der Option ab.
        /// </summary>
        public string Description
        {
            get { return Option.Description; }
        }

        /// <summary>
        /// Ruft das <see cref="DelegateCommand"/> ab, um die Option zurueckzusetzen.
        /// </summary>
        public DelegateCommand ResetCommand { get; set; }

        /// <summary>
        /// Ruft ab ob eine Aktion zum Zuruecksetzen des Wertes angezeigt wird oder nicht.
        /// </summary>
        public bool ShowResetAction { get; set; }

        /// <summary>
        /// Ruft den Status der Option ab.
        /// </summary>
        /// <remarks>True = Gültig/False = Ungültig</remarks>
        public virtual bool Status
        {
            // An option that is not required is always valid; a required one is valid only once it
            // has a value.
            get { return !Option.IsRequired || Option.HasValue; }
        }

        /// <summary>
        /// Ruft die verbundene Option ab.
        /// </summary>
        public abstract UserSelectionConfiguratorOptionalValueBase Option { get; }

        /// <summary>
        /// Ruft ab ob ResetCommand ausgefuehrt werden kann.
        /// </summary>
        /// <returns>Gibt true zurueck wenn Reset aufgerufen werden kann.</returns>
        protected virtual bool OnResetCommandCanExecute()
        {
            return ShowResetAction;
        }

        /// <summary>
        /// Setzt die Wert zurueck auf den Defaultwert.
        /// </summary>
        protected virtual void OnResetCommandExecute()
        {
            // Clears the value of the bound option; the view refreshes through the model's change
            // event, not here.
            Option.ClearValue();
        }

        /// <summary>
        /// Aktualisiert den Zustand des Views.
        /// </summary>
        protected virtual void RaisePropertiesChanged()
        {
            // Subclasses raise their own properties first and call this last, so ErrorState is
            // updated after them.
            OnPropertyChanged(nameof(ErrorState));
        }
    }
}
