// Missing type of this part, written from its callers (089's configuration pages): a validatable page of a configuration dialog.
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// A page of a configuration dialog: it is initialized with the data it edits, saves them back, and shows or hides its help.
    /// </summary>
    public abstract class ConfigPageViewModel : ValidatableViewModelBase
    {
        private bool m_ShowHelp;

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
        /// Loads the page's data; the pages call it when they are created.
        /// </summary>
        public virtual void Initialize()
        {
            ValidateErrors();
        }

        /// <summary>
        /// Writes the page's data back; the page that holds data overrides it.
        /// </summary>
        public virtual void Save()
        {
        }

        /// <summary>
        /// Lets a page pass the help flag on to the pages it holds.
        /// </summary>
        protected virtual void OnShowHelpToggled(bool newValue)
        {
        }
    }
}
