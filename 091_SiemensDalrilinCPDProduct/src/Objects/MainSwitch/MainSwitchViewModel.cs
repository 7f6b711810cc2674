/*
 * Base view model for one selectable main switch entry. It holds the order number, rated current,
 * pole count and display text, and lets derived classes turn the entry into
 * MainSwitchDeviceProperties.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public abstract class MainSwitchViewModel : PropertyChangedBase
    {
        private readonly IPluginPopupService m_PopupService;
        public abstract MainSwitchDeviceProperties CreateMainSwitchDeviceProperties();

        public ITextProvider CpdTextProvider { get; set; }
        public ICpdElectricalNetProperties NetProperties { get; }
        public Mlfb OrderNumber { get; set; }
        public double RatedCurrent { get; set; }
        public int NumberOfPoles { get; set; }

        public virtual string DisplayValue { get; set; }

        private bool m_IsValid = true;
        public bool IsValid
        {
            get => m_IsValid;
            // Only IsValid goes through SetAndNotify; the other setters are plain auto-properties.
            set => SetAndNotify(ref m_IsValid, value);
        }
        /// <summary>
        /// A new command is built on each read. It shows article details for OrderNumber converted
        /// to string, with no footer button.
        /// </summary>
        public ICommand OpenPopupCommand => new DelegateCommand(() =>
        {
            m_PopupService.ShowArticleDetails((string)OrderNumber, ArticleDetailsFooterButton.None);
        });


        protected MainSwitchViewModel(ITextProvider cpdServiceTextProvider, IPluginPopupService popupService, ICpdElectricalNetProperties electricalNet)
        {
            CpdTextProvider = cpdServiceTextProvider;
            m_PopupService = popupService;
            NetProperties = electricalNet;
        }
    }
}
