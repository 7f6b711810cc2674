/*
 * Backs the description panel for one option. It requires the OptionViewModel passed as
 * information and exposes that option's name and description text, plus a link read from the
 * option's "InfoUrl" and "UrlText" properties. The close command raises the close request for the
 * OptionDescription info type. The link command starts the URL as a process.
 */
using System;
using Cyravex.Base;
using Cyravex.Logging;
using Cyravex.Windows;
using Cyravex.Windows.Prism;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels.AdditionalInformations
{
    public class DescriptionViewModel : ViewModelBase
    {
        OptionViewModel _option;

        public DescriptionViewModel(object information)
        {
            // Any other type, null included, is rejected at once, so the properties below read
            // _option without a null check while the view model is in use.
            _option = information as OptionViewModel;
            if (_option == null)
            {
                throw new ConfigurationWizardException("no information available to display.");
            }

            CreateCommands();
        }

        public DelegateCommand CloseDescriptionCommand { get; private set; }

        public string OptionDescription => _option.OptionDescription;

        public string OptionText => _option.OptionText;

        public DelegateCommand StartUrlCommand { get; private set; }

        public string TextUrl
        {
            get
            {
                var tmp = ConfigurationWizardHelper.PropertyStringValue(_option.Option,
                    "UrlText");
                // Without a "UrlText" property value the link label falls back to the address
                // itself, so the label is empty only when both properties are empty.
                if (string.IsNullOrEmpty(tmp))
                {
                    return Url;
                }

                return tmp;
            }
        }

        public string Url => ConfigurationWizardHelper.PropertyStringValue(_option.Option,
            "InfoUrl");

        void CreateCommands()
        {
            CloseDescriptionCommand = new DelegateCommand(OnCloseDescriptionCommandExecute);
            StartUrlCommand = new DelegateCommand(OnStartUrlCommandExecute,
                OnStartUrlCommandCanExecute);
        }

        public override void Dispose()
        {
            _option = null;
            StartUrlCommand = null;
            CloseDescriptionCommand = null;
        }

        void OnCloseDescriptionCommandExecute()
        {
            ConfigurationWizardHelper.RaiseCloseAdditionalInfo(
                ConfigurationWizardConstants.AdditionalInfoTypes.OptionDescription);
        }

        bool OnStartUrlCommandCanExecute()
        {
            return !string.IsNullOrEmpty(Url);
        }

        void OnStartUrlCommandExecute()
        {
            // Url is reread from the option on every access, so it is checked again here before
            // the process is started.
            if (string.IsNullOrEmpty(Url))
            {
                return;
            }

            try
            {
                ProcessHelper.StartProcess(Url);
            }
            catch (Exception e)
            {
                // A failure to start the process is logged and not rethrown, so executing the
                // command does not raise an exception into the view.
                GLog.Error(this, e);
            }
        }
    }
}
