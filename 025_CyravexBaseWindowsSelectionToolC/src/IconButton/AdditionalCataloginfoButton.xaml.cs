/*
 * Provides a button that opens an additional catalog information address for the current culture.
 * The address comes from the Url dependency property, which is registered under the name "Url"
 * with an empty default. A click on the inner element named AdditionalcatalogInfoButton resolves
 * the commercial service and the locale component from the service locator. It checks that both
 * exist and that Url is set, then passes the address and the culture to the commercial service. On
 * unload the control detaches its own Unloaded handler and that click handler.
 */
using System;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Windows.SelectionTool.Controls.IconButton
{
    /// <summary>
    /// button for additional catalog informations
    /// opens the additional info url for the current culture
    /// </summary>
    public partial class AdditionalCatalogInfoButton
    {
        public static readonly DependencyProperty AdditionalInfoDependencyProperty =
            DependencyProperty.RegisterAttached("Url", typeof(string), typeof(AdditionalCatalogInfoButton),
                new PropertyMetadata(string.Empty));

        #region properties
        /// <summary>
        /// url which is called when button is clicked
        /// </summary>
        public string Url
        {
            get => (string)GetValue(AdditionalInfoDependencyProperty);
            set => SetValue(AdditionalInfoDependencyProperty, value);
        }

        #endregion

        #region constructor

        public AdditionalCatalogInfoButton()
        {
            InitializeComponent();
            this.Unloaded += OnButtonUnloaded;
        }
        #endregion

        #region events

        private void OnButtonUnloaded(object sender, RoutedEventArgs e)
        {
            // Only an unload raised by this button type detaches anything; any other sender leaves
            // both handlers in place.
            if (sender is not AdditionalCatalogInfoButton siosButton)
            {
                return;
            }

            siosButton.Unloaded -= OnButtonUnloaded;
            AdditionalcatalogInfoButton.Click -= OnIconButtonClick;
        }
        #endregion
        private void OnIconButtonClick(object sender, RoutedEventArgs e)
        {
            ICommercialService iCommercialService = ServiceLocator.Current.TryGetInstance<ICommercialService>();
            if (iCommercialService == null)
            {
                throw new Exception("Could not load instance of ICommercialService");
            }
            ILocaleAppComponent iCommerceDetailsTool4_LocaleApp = ServiceLocator.Current.TryGetInstance<ILocaleAppComponent>();
            if (iCommerceDetailsTool4_LocaleApp == null)
            {
                throw new Exception("Could not load instance of ILocaleAppComponent");
            }

            // This is checked after both services are resolved, so a missing service is reported
            // before an empty Url.
            if (string.IsNullOrEmpty(Url))
            {
                throw new Exception("property 'Url' is null or empty");
            }
            iCommercialService.OpenAdditionalInfoUrl(Url, iCommerceDetailsTool4_LocaleApp.CurrentCulture);
            e.Handled = true;
        }
    }
}
