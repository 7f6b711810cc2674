using System;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    /// <summary>
    /// Kapselung der Verbindung zu <see cref="UserSelectionConfiguratorListElement"/>.
    /// </summary>
    public abstract class ListElementViewModel : CompositionViewModel
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ListElementViewModel"/> Klasse.
        /// </summary>
        /// <param name="core">Die Kerndatenstruktur des Dokumentmoduls.</param>
        /// <param name="listElementModel">Das verbundene Model.</param>
        protected ListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
            // Both commands can always execute; they only raise an event with null args.
            // CompositionViewModel handles that event on the owning list and forwards it to Core.
            RequestCreateElementCommand = new DelegateCommand(() => RequestCreateElement?.Invoke(this, null), () => true);
            RequestRemoveElementCommand = new DelegateCommand(() => RequestRemoveElement?.Invoke(this, null), () => true);
        }

        /// <summary>
        /// Ruft das verbundene Model der Listenzeile ab.
        /// </summary>
        public UserSelectionConfiguratorListElement ListElementModel
        {
            // The constructor passes a UserSelectionConfiguratorListElement to the base, so this
            // cast always holds.
            get { return (UserSelectionConfiguratorListElement)CompositionModel; }
        }

        /// <summary>
        /// Ruft das <see cref="DelegateCommand"/> ab, das den Eventhandler fuer <see cref="RequestCreateElement"/> aufruft.
        /// </summary>
        public DelegateCommand RequestCreateElementCommand { get; private set; }

        /// <summary>
        /// Ruft das <see cref="DelegateCommand"/> ab, das den Eventhandler fuer <see cref="RequestRemoveElement"/> aufruft.
        /// </summary>
        public DelegateCommand RequestRemoveElementCommand { get; private set; }

        /// <summary>
        /// Tritt ein wenn ein Element in dein Liste angelegt werden soll.
        /// </summary>
        public event EventHandler RequestCreateElement;

        /// <summary>
        /// Tritt ein wenn ein Element aus der Liste entfernt werden soll.
        /// </summary>
        public event EventHandler RequestRemoveElement;
    }
}
