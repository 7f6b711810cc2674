// Missing type of this part, written from its callers (089's configuration pages): a validatable page of a configuration dialog.
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// A page of a configuration dialog: it is initialized with the data it edits, saves them back, and shows or hides its help.
    /// Its expanders keep their state per object for the session.
    /// </summary>
    public abstract class ConfigPageViewModel : ValidatableViewModelBase
    {
        private readonly IPersistentStorage m_SessionStorage;
        private bool m_ShowHelp;
        private bool m_IsSavingOnChange;

        protected ConfigPageViewModel(CultureInfo currentCulture, IPersistentStorage sessionStorage)
        {
            CurrentCulture = currentCulture ?? CultureInfo.CurrentCulture;
            m_SessionStorage = sessionStorage;
        }

        /// <summary>
        /// The culture that the page formats its numbers and texts in.
        /// </summary>
        public CultureInfo CurrentCulture { get; }

        /// <summary>
        /// Whether the page shows its help texts; a change is handed to <see cref="OnShowHelpToggled"/>.
        /// </summary>
        public bool ShowHelp
        {
            get => m_ShowHelp;
            set
            {
                if (SetAndNotify(ref m_ShowHelp, value))
                {
                    OnShowHelpToggled(value);
                }
            }
        }

        /// <summary>
        /// Called when the page is created, before its data are read; the pages that load or validate their data
        /// on creation override it.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Writes the page's data back; the page that holds data overrides it.
        /// </summary>
        public virtual void Save()
        {
        }

        /// <summary>
        /// Reads a flag (an expander's state) kept for <paramref name="state"/> in the session storage; <paramref name="defaultValue"/> while none is kept.
        /// </summary>
        protected bool GetBooleanSessionKey(string key, bool defaultValue, IReadOnlyAccessor state)
        {
            return m_SessionStorage != null && state != null && m_SessionStorage.HasValue(state, key)
                ? m_SessionStorage.GetValue<bool>(state, key)
                : defaultValue;
        }

        /// <summary>
        /// Keeps a flag for <paramref name="state"/> in the session storage and notifies the property that shows it.
        /// </summary>
        protected void SetBooleanSessionKey(string key, bool value, IReadOnlyAccessor state, [CallerMemberName] string propertyName = null)
        {
            if (m_SessionStorage != null && state != null)
            {
                m_SessionStorage.SetValue(state, key, value);
            }

            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Handler that a page attaches to its own (or its sub-pages') property changes once its values are loaded: a user edit
        /// saves the page while it has no errors. A change raised while saving does not save again.
        /// </summary>
        protected void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_IsSavingOnChange || e?.PropertyName == nameof(HasErrors) || HasErrors)
            {
                return;
            }

            m_IsSavingOnChange = true;
            try
            {
                Save();
            }
            finally
            {
                m_IsSavingOnChange = false;
            }
        }

        /// <summary>
        /// Lets a page pass the help flag on to the pages it holds.
        /// </summary>
        protected virtual void OnShowHelpToggled(bool newValue)
        {
        }
    }
}
