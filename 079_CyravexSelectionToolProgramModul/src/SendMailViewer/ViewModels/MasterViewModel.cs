// Written for this build: the mail viewer dialog's view model (the mail's attachment and the user's contacts), from its module's calls.
using System.Collections.ObjectModel;
using System.Linq;

using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.SendMailViewer.ViewModels
{
    /// <summary>
    /// Holds what the mail is sent with (the dialog state's additional information) and the contacts saved in the
    /// settings, one <see cref="ContactViewModel" /> each. The contacts exist only between Refresh and Reset.
    /// </summary>
    internal class MasterViewModel : ModuleViewModelBase
    {
        public const string ApplikationModuleName = "SendMailViewer";

        /// <remarks>The module hands in its popup and statistics services; nothing in the dialog uses them yet.</remarks>
        public MasterViewModel(object additionalInformation, IPopupService popupService, IStatisticsService statisticsService)
            : base(ApplikationModuleName)
        {
            AdditionalInformation = additionalInformation;
        }

        /// <summary>The attachment or context the mail is sent with, as the dialog was opened.</summary>
        public object AdditionalInformation { get; }

        public ObservableCollection<ContactViewModel> Contacts { get; } = new ObservableCollection<ContactViewModel>();

        /// <summary>
        /// Rebuilds the contacts from the settings, so the dialog shows the ones saved when it opens.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            ClearContacts();

            var contacts = ServiceLocator.Current.GetInstance<IAppSettings>().GetContacts() ?? Enumerable.Empty<Person.Person>();
            foreach (var person in contacts)
            {
                Contacts.Add(new ContactViewModel(person));
            }
        }

        public override void Reset()
        {
            base.Reset();
            ClearContacts();
        }

        private void ClearContacts()
        {
            // Contacts are disposed before they are cleared, so no contact lives on after the dialog closes.
            foreach (var contact in Contacts)
            {
                contact.Dispose();
            }
            Contacts.Clear();
        }
    }
}
