/*
 * Wraps a Person so a contact can be edited and bound in the mail dialog. Name, EmailAddress and
 * Description read from and write straight to the wrapped person. Each setter ignores an unchanged
 * value; otherwise it raises a normal property change and the ContactPropertyChanged event with
 * the property name. The view model listens to its own event to refresh DisplayName. After Dispose
 * the person reference is null, so the editable properties must not be read again.
 */
using System;

using Cyravex.Base.Mail;
using Cyravex.Windows.Prism;
using Cyravex.Person;

namespace Cyravex.SelectionTool.Program.Modules.SendMailViewer.ViewModels
{
    public class ContactViewModel : ViewModelBase
    {
        /// <summary>
        /// Writes go to the same person object the caller passed in, not to a copy.
        /// </summary>
        private Cyravex.Person.Person _person;

        public ContactViewModel(Cyravex.Person.Person person)
        {
            _person = person;

            // This self-subscription makes every Name, EmailAddress or Description edit also
            // refresh DisplayName.
            ContactPropertyChanged += OnPropertyChanged;
        }

        public string DisplayName => GetDisplayName() + " " + Description;

        private string GetDisplayName()
        {
            if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(EmailAddress))
            {
                return $"\"{Name}\" ({EmailAddress})";
            }

            if (!string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(EmailAddress))
            {
                return "\"" + Name + "\"";
            }

            // Reached only when Name is empty, so the quoted address stands alone.
            if (!string.IsNullOrEmpty(EmailAddress))
            {
                return "\"" + EmailAddress + "\"";
            }

            return string.Empty;
        }

        public string Description
        {
            get => _person.Description;
            set
            {
                if (_person.Description == value)
                {
                    return;
                }

                _person.Description = value;

                RaisePropertyChanged(nameof(Description));
                RaiseContactPropertyChanged(nameof(Description));
            }
        }

        public string EmailAddress
        {
            get => _person.EmailAddress;
            set
            {
                if (_person.EmailAddress == value)
                {
                    return;
                }

                _person.EmailAddress = value;

                // IsValidMailAddress depends on the address, so it is raised together with the
                // address change.
                RaisePropertyChanged(nameof(IsValidMailAddress));
                RaisePropertyChanged(nameof(EmailAddress));
                RaiseContactPropertyChanged(nameof(EmailAddress));
            }
        }

        /// <summary>
        /// This is false after Dispose because the person is null by then.
        /// </summary>
        public bool IsValidMailAddress => _person is not null && MailValidationHelper.CheckMailAddress(_person.EmailAddress);

        public string Name
        {
            get => _person.Name;
            set
            {
                if (_person.Name == value)
                {
                    return;
                }

                _person.Name = value;

                RaisePropertyChanged(nameof(Name));
                RaiseContactPropertyChanged(nameof(Name));
            }
        }

        public Cyravex.Person.Person Person => _person;

        public override void Dispose()
        {
            // The event is set to null after the own handler is removed, which also drops every
            // handler added from outside.
            ContactPropertyChanged -= OnPropertyChanged;
            _person = null;
            ContactPropertyChanged = null;
            base.Dispose();
        }

        private void OnPropertyChanged(ContactViewModel contactViewModel, string s)
        {
            RaisePropertyChanged(nameof(DisplayName));
        }

        private void RaiseContactPropertyChanged(string property)
        {
            // A null or empty property name raises no event.
            if (string.IsNullOrEmpty(property))
            {
                return;
            }

            ContactPropertyChanged?.Invoke(this, property);
        }

        public override void Refresh()
        {
            base.Refresh();

            // Validity is a derived value, so Refresh announces it again.
            RaisePropertyChanged(nameof(IsValidMailAddress));
        }

        public event Action<ContactViewModel, string> ContactPropertyChanged;
    }
}
