/*
 * Holds one article's network row for editing. The network, power supply and article names are
 * plain properties. The load and peak current texts are parsed with the application's current
 * culture and, when valid, written into the article as CurrentConsumption and
 * CurrentConsumptionMax. The two editability flags must be set before the current texts are
 * assigned, because each setter only touches the article when its flag is true. IsValueCorrect is
 * shared by both setters, so it reflects whichever current was edited last.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Windows.Prism;
using System.Globalization;
namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    /// <summary>
    /// A class which transfers the data of an article for a network to a view model
    /// </summary>
    internal class ArticleNetworkData : ViewModelBase
    {
        /// <summary>
        /// Supplies the culture used to parse typed currents, so "1,5" reads as 1.5 under a culture
        /// whose decimal separator is a comma.
        /// </summary>
        private readonly ILocaleAppComponent _localeAppComponent;
        private string _loadCurrent;
        private string _peakCurrent;

        #region Constructor

        public ArticleNetworkData(ILocaleAppComponent localeAppComponent)
        {
            _localeAppComponent = localeAppComponent;
        }

        #endregion Constructor

        #region Properties

        public Article Article { get; set; }

        public bool IsConsumptionEditable { get; set; }

        public bool IsConsumptionMaxEditable { get; set; }

        public bool IsValueCorrect { get; set; }

        public string LoadCurrent
        {
            get { return _loadCurrent; }
            set
            {
                if (_loadCurrent == value)
                {
                    return;
                }

                _loadCurrent = value;

                RaisePropertyChanged("LoadCurrent");

                // When the load current is not editable, the text is only stored and announced.
                // The article and IsValueCorrect stay as they were, and no IsValueCorrect change
                // is raised.
                if (IsConsumptionEditable == false)
                {
                    return;
                }

                // Blank or whitespace input removes the article's property instead of writing
                // zero, and marks the value as incorrect.
                if (string.IsNullOrWhiteSpace(value))
                {
                    if (null != Article)
                        Article.RemoveProperty("CurrentConsumption");
                    IsValueCorrect = false;
                }
                else
                {
                    double result;
                    // NumberStyles.Any also accepts signs, group separators and currency symbols.
                    // A text that parses to NaN is still treated as incorrect. For example, "2.5"
                    // under a dot-decimal culture yields 2.5, which is then written to
                    // CurrentConsumption.
                    IsValueCorrect = double.TryParse(value, NumberStyles.Any, _localeAppComponent.CurrentCulture, out result) &&
                               double.IsNaN(result) == false;

                    if (null != Article && IsValueCorrect)
                    {
                        Dc24VoltNetworkHelper.ChangeArticleProperty(Article, "CurrentConsumption", result);
                    }
                }

                RaisePropertyChanged("IsValueCorrect");
            }
        }

        public string Mlfb { get; set; }

        public string NetworkName { get; set; }

        public string PeakCurrent
        {
            get { return _peakCurrent; }
            set
            {
                if (_peakCurrent == value)
                {
                    return;
                }

                _peakCurrent = value;

                RaisePropertyChanged("PeakCurrent");

                // Same flow as LoadCurrent, but gated by IsConsumptionMaxEditable and writing
                // CurrentConsumptionMax.
                if (IsConsumptionMaxEditable == false)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(value))
                {
                    if (null != Article)
                        Article.RemoveProperty("CurrentConsumptionMax");
                    IsValueCorrect = false;
                }
                else
                {
                    double result;
                    IsValueCorrect = double.TryParse(value, NumberStyles.Any, _localeAppComponent.CurrentCulture, out result) &&
                               double.IsNaN(result) == false;

                    if (null != Article && IsValueCorrect)
                    {
                        Dc24VoltNetworkHelper.ChangeArticleProperty(Article, "CurrentConsumptionMax", result);
                    }
                }

                RaisePropertyChanged("IsValueCorrect");
            }
        }

        public string PowerSupplyName { get; set; }

        #endregion Properties
    }
}
