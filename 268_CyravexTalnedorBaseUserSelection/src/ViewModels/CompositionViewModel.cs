using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    /// <summary>
    /// Basisklasse fuer Kapselungen von Kompositionsobjekten.
    /// </summary>
    public abstract class CompositionViewModel : ViewModelBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der CompositionViewModel Klasse.
        /// </summary>
        /// <param name="core">Die Kerndatenstruktur des Dokumentmoduls.</param>
        /// <param name="compositionModel">Die Komposition.</param>
        protected CompositionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
        {
            // Subclass constructors run after these two assignments, so they may rely on Core and
            // CompositionModel, but the typed option models stay null until Refresh binds them.
            Core = core;
            CompositionModel = compositionModel;
        }

        /// <summary>
        /// Ruft ab, ob das Element aktiv ist.
        /// </summary>
        public virtual bool Active
        {
            get { return CompositionModel.Active; }
        }

        /// <summary>
        /// Die Mehrsprachigkeits-Id des Controls.
        /// </summary>
        public virtual string AutomationId
        {
            get { return CompositionModel.TreeId; }
        }

        /// <summary>
        /// Ruft die verbundene Komposition ab.
        /// </summary>
        public UserSelectionConfiguratorComposition CompositionModel { get; }

        /// <summary>
        /// Ruft den Kern der Umgebung ab.
        /// </summary>
        public IUserSelectionConfiguratorCore Core { get; }

        /// <summary>
        /// Sind in dem Control Fehler aufgretreten?
        /// </summary>
        public virtual bool HasErrors
        {
            get { return false; }
        }

        /// <summary>
        /// Sind in dem Control Warnungen aufgretreten?
        /// </summary>
        public virtual bool HasWarnings
        {
            get { return false; }
        }

        /// <summary>
        /// Ist das Element sichtbar?
        /// </summary>
        public virtual bool Visible
        {
            get { return CompositionModel.Visible; }
        }

        /// <summary>
        /// Walks the public properties of the runtime type, so a derived class takes part by
        /// declaring a property of type T that carries TAttribute. A property that is still null
        /// gets a new instance from creator, and that instance is written back, so it needs a
        /// public setter. A property without the attribute is skipped even if its type matches.
        /// </summary>
        private void CallForAll<T, TAttribute>(Action<T> action, Func<TAttribute, T> creator)
            where T: class
            where TAttribute: Attribute
        {
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                if (typeof(T).IsAssignableFrom(property.PropertyType))
                {
                    // Inherited attributes are not looked up, so the attribute has to sit on the
                    // property that GetProperties returns. FirstOrDefault means only the first
                    // attribute of that type counts.
                    var attribute = property.GetCustomAttributes(typeof(TAttribute), false).OfType<TAttribute>().FirstOrDefault();
                    if (attribute != null)
                    {
                        // The "as" cast is only there to detect null; the type check above has
                        // already matched the property type.
                        var list = property.GetValue(this, null) as T;
                        if (list == null)
                        {
                            list = creator(attribute);
                            property.SetValue(this, list);
                        }
                        action(list);
                    }
                }
            }
        }

        /// <summary>
        /// Ruft alle Listen des ViewModels auf.
        /// </summary>
        protected void CallForAllLists(Action<ObservableUserSelectionList> action)
        {
            // Lists are created lazily with the list name from the attribute, so the first
            // CallForAllLists call can fill a list property that was still null.
            CallForAll<ObservableUserSelectionList, UserSelectionListAttribute>(action, a => new ObservableUserSelectionList(Core, CompositionModel, a.ListName));
        }

        /// <summary>
        /// Ruft alle Optionen <see cref="CompositionViewModel"/> auf.
        /// </summary>
        /// <param name="action">Die Action, die fuer alle Optionen aufgerufen wird.</param>
        protected void CallForAllOptions(Action<CompositionViewModel> action)
        {
            // Option view models are built by the attribute itself, bound to the same core and
            // composition as this view model.
            CallForAll<CompositionViewModel, UserSelectionOptionAttribute>(action, a => a.CreateOption(Core, CompositionModel));
        }

        /// <summary>
        /// Erstellt ein neues <see cref="ListElementViewModel"/>.
        /// </summary>
        /// <param name="rowModel">Das verbundene Model der Zeile.</param>
        /// <returns>Gibt das neue <see cref="ListElementViewModel"/> zurueck.</returns>
        protected ListElementViewModel CreateNewListElementViewModel(UserSelectionConfiguratorListElement rowModel)
        {
            return Core.CreateNewListElementViewModel(rowModel);
        }

        /// <summary>
        /// Liefert ein Kind-Element der Komposition.
        /// </summary>
        /// <typeparam name="T">der Typ des Kind-Elements.</typeparam>
        /// <param name="name">Der Schluessel fuer das Element.</param>
        /// <returns>Gibt das Element zurueck; wirft eine Ausnahme, wenn es nicht existiert oder den falschen Typ hat.</returns>
        protected T GetChild<T>(string name)
            where T : class
        {
            // Lookup by key can fail in two ways, and each one throws a
            // UserSelectionConfiguratorException rather than returning null. Callers of the
            // Refresh helpers therefore get an exception for a wrong name or type.
            var child = Core.GetCompositionChild(CompositionModel, name);
            if (child == null)
            {
                throw new UserSelectionConfiguratorException("Tried to get child that doesn't exist.");
            }

            if (!(child is T result))
            {
                throw new UserSelectionConfiguratorException("Tried to get child of wrong type.");
            }

            return result;
        }

        /// <summary>
        /// Liefert ein Kind-Element, das eine Bool-Option ist.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionConfiguratorOptionalBool GetChildBool(string name)
        {
            return GetChild<UserSelectionConfiguratorOptionalBool>(name);
        }

        /// <summary>
        /// Liefert ein Kind-Element, das eine Zahlen-Option ist.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionConfiguratorOptionalDouble GetChildDouble(string name)
        {
            return GetChild<UserSelectionConfiguratorOptionalDouble>(name);
        }

        /// <summary>
        /// Liefert ein Kind-Element, das eine Ganzzahl-Option ist.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionConfiguratorOptionalInt GetChildInt(string name)
        {
            return GetChild<UserSelectionConfiguratorOptionalInt>(name);
        }

        /// <summary>
        /// Liefert ein Kind-Element, das eine Liste ist.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionConfiguratorList GetChildList(string name)
        {
            return GetChild<UserSelectionConfiguratorList>(name);
        }

        /// <summary>
        /// Liefert ein Kind-Element, das eine Text-Option ist.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionConfiguratorOptionalString GetChildString(string name)
        {
            return GetChild<UserSelectionConfiguratorOptionalString>(name);
        }

        /// <summary>
        /// Liefert ein Kind-Element, das Bilder mit Beschreibung enthaelt.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionImagesWithDescription GetChildImagesWithDescription(string name)
        {
            return GetChild<UserSelectionImagesWithDescription>(name);
        }

        /// <summary>
        /// Liefert ein Kind-Element, das eine ListItme ist.
        /// </summary>
        /// <param name="name">Der Schluessel des Kind-Elements.</param>
        /// <returns>Gibt das Element zurueck.</returns>
        private UserSelectionConfiguratorOptionalArticle GetChildArticle(string name)
        {
            return GetChild<UserSelectionConfiguratorOptionalArticle>(name);
        }

        /// <summary>
        /// Tritt ein wenn ein Objekt der Komposition sich aendert.
        /// </summary>
        /// <param name="sender">Das Objekt auf dem das Ereignis auftrat.</param>
        /// <param name="e">Die Ereignisargumente.</param>
        protected virtual void OnCompositionObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            // Active and Visible read straight from the model, so every object change raises both,
            // whatever actually changed.
            RaisePropertyChanged(nameof(Active));
            RaisePropertyChanged(nameof(Visible));
        }

        private void OnCreateElement(object sender, EventArgs e)
        {
            // Row requests come from ListElementViewModel senders; any other sender is ignored.
            if (!(sender is ListElementViewModel changedVm))
            {
                return;
            }

            // The new element goes into the parent list of the requesting row, not into a list
            // that this view model keeps.
            var parentList = Core.GetParentList(changedVm.ListElementModel);
            Core.AddNewListElement(parentList);
        }

        /// <summary>
        /// Reagiert auf eine Aenderung in der Liste.
        /// </summary>
        /// <param name="sender">Die UserSelectionList.</param>
        protected virtual void OnListChanged(ObservableUserSelectionList sender)
        {
        }

        /// <summary>
        /// Both the collection and the property changes of a list funnel into OnListChanged, so
        /// overrides see one notification for each kind of change.
        /// </summary>
        private void OnListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnListChanged((ObservableUserSelectionList)sender);
        }

        private void OnListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnListChanged((ObservableUserSelectionList)sender);
        }

        /// <summary>
        /// Reagiert auf ein PropertyChanged fuer eine Option
        /// </summary>
        /// <param name="sender">Die auslösende Option.</param>
        /// <param name="e">Die Argumente.</param>
        protected virtual void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void OnRemoveElement(object sender, EventArgs e)
        {
            if (!(sender is ListElementViewModel changedVm))
            {
                return;
            }

            Core.RemoveListElement(changedVm.ListElementModel);
        }

        /// <summary>
        /// Aktualisiert das Control.
        /// </summary>
        public override void Refresh()
        {
            // Handlers are attached with +=, so calling Refresh twice without a Reset in between
            // attaches each handler twice and raises duplicate notifications.
            base.Refresh();
            CompositionModel.ObjectChanged += OnCompositionObjectChanged;
            // Child options are refreshed before we subscribe to them, so their own refresh
            // notifications do not reach OnOptionChanged.
            CallForAllOptions(vm => vm.Refresh());
            CallForAllOptions(vm => vm.PropertyChanged += OnOptionChanged);
            // Lists follow the same order: refresh first, subscribe after.
            CallForAllLists(list => list.Refresh());
            CallForAllLists(list => list.CollectionChanged += OnListCollectionChanged);
            CallForAllLists(list => ((INotifyPropertyChanged)list).PropertyChanged += OnListPropertyChanged);
        }

        /// <summary>
        /// Aktualisiert die Liste.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="viewModel">Die anzuzeigenden View Models.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorList RefreshList(UserSelectionConfiguratorList model, ObservableCollection<ListElementViewModel> viewModel, string name, ObjectChangedEventHandler onObjectChanged)
        {
            // The handler is removed from the previous model before the child is looked up again,
            // so a rebound list does not keep calling back through the old model.
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            // GetChildList throws if the child is missing or of the wrong type; the old handler
            // has already been removed by then.
            model = GetChildList(name);
            model.ObjectChanged += onObjectChanged;
            // The row view models are rebuilt from the freshly bound model.
            RefreshRowViewModels(model, viewModel);
            return model;
        }

        /// <summary>
        /// Aktualisiert die Bool Option.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorOptionalBool RefreshOptionBool(UserSelectionConfiguratorOptionalBool model, string name, ObjectChangedEventHandler onObjectChanged)
        {
            // The same detach, look up again and attach pattern as RefreshList; the caller has to
            // store the returned model in place of its field.
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            model = GetChildBool(name);
            model.ObjectChanged += onObjectChanged;
            return model;
        }

        /// <summary>
        /// Aktualisiert die Zahlen Option.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorOptionalDouble RefreshOptionDouble(UserSelectionConfiguratorOptionalDouble model, string name, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            model = GetChildDouble(name);
            model.ObjectChanged += onObjectChanged;
            return model;
        }

        /// <summary>
        /// Aktualisiert die Zahlen Option.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorOptionalInt RefreshOptionInt(UserSelectionConfiguratorOptionalInt model, string name, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            model = GetChildInt(name);
            model.ObjectChanged += onObjectChanged;
            return model;
        }

        /// <summary>
        /// Aktualisiert die Text Option.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorOptionalString RefreshOptionString(UserSelectionConfiguratorOptionalString model, string name, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            model = GetChildString(name);
            model.ObjectChanged += onObjectChanged;
            return model;
        }

        /// <summary>
        /// Aktualisiert die ImagesWithTexts Option.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        /// <returns>Gibt das neue Modell zurueck.</returns>
        protected UserSelectionImagesWithDescription RefreshOptionImagesWithTexts(UserSelectionImagesWithDescription model, string name, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            model = GetChildImagesWithDescription(name);
            model.ObjectChanged += onObjectChanged;
            return model;
        }

        /// <summary>
        /// Aktualisiert die ListItem Option.
        /// </summary>
        /// <param name="model">Das zu verbindene Model.</param>
        /// <param name="name">Der Name des Kindes.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorOptionalArticle RefreshOptionListItem(UserSelectionConfiguratorOptionalArticle model, string name, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            model = GetChildArticle(name);
            model.ObjectChanged += onObjectChanged;
            return model;
        }

        /// <summary>
        /// Aktualisiert die anzuzeigenden ViewModels.
        /// </summary>
        /// <param name="listModel">Das zu verbindene Model.</param>
        /// <param name="rowViewModels">Das <see cref="List{T}"/>.</param>
        protected void RefreshRowViewModels(UserSelectionConfiguratorList listModel, IList<ListElementViewModel> rowViewModels)
        {
            // Rows are unsubscribed before the clear. Otherwise the removed view models would keep
            // their create and remove handlers pointing at this instance.
            foreach (var rowViewModel in rowViewModels)
            {
                UnregisterEvents(rowViewModel);
            }

            rowViewModels.Clear();

            foreach (var rowModel in Core.GetChildren(listModel))
            {
                // Each new row is subscribed and added before its own Refresh, so it is already in
                // the collection when it binds to its model.
                var newViewModel = CreateNewListElementViewModel(rowModel);
                RegisterEvents(newViewModel);
                rowViewModels.Add(newViewModel);
                newViewModel.Refresh();
            }
        }

        private void RegisterEvents(ListElementViewModel moduleRowViewModel)
        {
            moduleRowViewModel.RequestCreateElement += OnCreateElement;
            moduleRowViewModel.RequestRemoveElement += OnRemoveElement;
        }

        /// <summary>
        /// Setzt das Control zurueck.
        /// </summary>
        public override void Reset()
        {
            // Teardown mirrors Refresh in reverse order: first unsubscribe, then reset the
            // children.
            base.Reset();
            CompositionModel.ObjectChanged -= OnCompositionObjectChanged;
            CallForAllLists(list => ((INotifyPropertyChanged)list).PropertyChanged -= OnListPropertyChanged);
            CallForAllLists(list => list.CollectionChanged -= OnListCollectionChanged);
            CallForAllLists(list => list.Reset());
            CallForAllOptions(vm => vm.PropertyChanged -= OnOptionChanged);
            CallForAllOptions(vm => vm.Reset());
        }

        /// <summary>
        /// Setzt die Liste zurueck.
        /// </summary>
        /// <param name="listModel">Das zu verbindene Model.</param>
        /// <param name="rowViewModels">Das anzuzeigenden <see cref="RowViewModels"/>.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorList ResetList(UserSelectionConfiguratorList listModel, IList<ListElementViewModel> rowViewModels, ObjectChangedEventHandler onObjectChanged)
        {
            // Unlike RefreshRowViewModels, each row is also reset here, not only unsubscribed.
            if (null != listModel)
            {
                listModel.ObjectChanged -= onObjectChanged;
            }

            foreach (var rowViewModel in rowViewModels)
            {
                UnregisterEvents(rowViewModel);
                rowViewModel.Reset();
            }

            rowViewModels.Clear();
            // Always returns null, so the caller can write the result to its field and drop the
            // model reference.
            return null;
        }

        /// <summary>
        /// Setzt die Bool Option zurueck.
        /// </summary>
        /// <param name="model">Das verbundene Model.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        /// <returns>Gibt das neue Modell zurueck.</returns>
        protected UserSelectionConfiguratorOptionalBool ResetOptionBool(UserSelectionConfiguratorOptionalBool model, ObjectChangedEventHandler onObjectChanged)
        {
            // Always returns null, so assigning the result clears the caller's field.
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            return null;
        }

        /// <summary>
        /// Setzt die Zahlen Option zurueck.
        /// </summary>
        /// <param name="model">Das verbundene Model.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        /// <returns>Gibt das neue Modell zurueck.</returns>
        protected UserSelectionConfiguratorOptionalDouble ResetOptionDouble(UserSelectionConfiguratorOptionalDouble model, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            return null;
        }

        /// <summary>
        /// Setzt die ListItem Option zurueck.
        /// </summary>
        /// <param name="model">Das verbundene Model.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        /// <returns>Gibt das neue Modell zurueck.</returns>
        protected UserSelectionConfiguratorOptionalArticle ResetOptionListItem(UserSelectionConfiguratorOptionalArticle model, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            return null;
        }

        /// <summary>
        /// Setzt die Zahlen Option zurueck.
        /// </summary>
        /// <param name="model">Das verbundene Model.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        /// <returns>Gibt das neue Modell zurueck.</returns>
        protected UserSelectionConfiguratorOptionalInt ResetOptionInt(UserSelectionConfiguratorOptionalInt model, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            return null;
        }

        /// <summary>
        /// Setzt die Text Option zurueck.
        /// </summary>
        /// <param name="model">Das verbundene Model.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        /// <returns>Gibt das neue Modell zurueck.</returns>
        protected UserSelectionConfiguratorOptionalString ResetOptionString(UserSelectionConfiguratorOptionalString model, ObjectChangedEventHandler onObjectChanged)
        {
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            return null;
        }

        /// <summary>
        /// Setzt die Option zurueck.
        /// </summary>
        /// <param name="model">Das verbundene Model.</param>
        /// <param name="onObjectChanged">Der Handler fuer den Event wenn sich das ObjectModel aendert.</param>
        protected UserSelectionConfiguratorBusinessObject ResetOption(UserSelectionConfiguratorBusinessObject model, ObjectChangedEventHandler onObjectChanged)
        {
            // A general form for any business object, with the same contract: detach the handler
            // and return null.
            if (null != model)
            {
                model.ObjectChanged -= onObjectChanged;
            }

            return null;
        }

        /// <summary>
        /// Uses the same handler instances as RegisterEvents, so -= actually removes them.
        /// </summary>
        private void UnregisterEvents(ListElementViewModel moduleRowViewModel)
        {
            moduleRowViewModel.RequestCreateElement -= OnCreateElement;
            moduleRowViewModel.RequestRemoveElement -= OnRemoveElement;
        }
    }
}
