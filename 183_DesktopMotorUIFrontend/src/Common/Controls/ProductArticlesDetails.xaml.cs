/*
 * Exposes five dependency properties on a XAML-defined control so a host can bind in article
 * information, a datasheet link, a drive-train network identifier and two visibility flags. Each
 * CLR property only forwards to GetValue or SetValue on its registered field, so bindings, styles
 * and code share one stored value.
 */
using System.Windows;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Motor.UI.Frontend.Common.Controls
{
    /// <summary>
    /// Interaction logic for ProductArticlesDetails.xaml
    /// </summary>
    public partial class ProductArticlesDetails
    {
        /// <summary>
        /// Defaults to true when no local, styled or bound value is set.
        /// </summary>
        public static readonly DependencyProperty DriveTrainVisibleProperty = DependencyProperty.Register(
            "DriveTrainVisible",
            typeof(bool),
            typeof(ProductArticlesDetails),
            new PropertyMetadata(true));

        /// <summary>
        /// Starts as an empty string instead of null, so readers see a string until something
        /// assigns one.
        /// </summary>
        public static readonly DependencyProperty DriveTrainDriveTrainNetworkIdProperty = DependencyProperty.Register(
            "DriveTrainDriveTrainNetworkId",
            typeof(string),
            typeof(ProductArticlesDetails),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ProductNumbersVisibleProperty = DependencyProperty.Register(
            "ProductNumbersVisible",
            typeof(bool),
            typeof(ProductArticlesDetails),
            new PropertyMetadata(true));

        /// <summary>
        /// Defaults to null, so readers must allow for no article information until a host supplies
        /// it.
        /// </summary>
        public static readonly DependencyProperty ProductArticlesInformationProperty = DependencyProperty.Register(
            "ProductArticlesInformation",
            typeof(ProductArticlesInformation),
            typeof(ProductArticlesDetails),
            new PropertyMetadata(null)
        );

        /// <summary>
        /// Typed as the IDownloadableDatasheet interface, so any implementation can be assigned;
        /// defaults to null.
        /// </summary>
        public static readonly DependencyProperty DownloadableDatasheetLinkProperty = DependencyProperty.Register(
            "DownloadableDatasheetLink",
            typeof(IDownloadableDatasheet),
            typeof(ProductArticlesDetails),
            new PropertyMetadata(null));

        public ProductArticlesDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// XAML bindings reach the dependency property directly and skip these accessors, so logic
        /// added here would not run for bound values.
        /// </summary>
        public bool DriveTrainVisible
        {
            get { return (bool)GetValue(DriveTrainVisibleProperty); }
            set { SetValue(DriveTrainVisibleProperty, value); }
        }

        public string DriveTrainDriveTrainNetworkId
        {
            get { return (string)GetValue(DriveTrainDriveTrainNetworkIdProperty); }
            set { SetValue(DriveTrainDriveTrainNetworkIdProperty, value); }
        }

        public bool ProductNumbersVisible
        {
            get { return (bool)GetValue(ProductNumbersVisibleProperty); }
            set { SetValue(ProductNumbersVisibleProperty, value); }
        }

        public ProductArticlesInformation ProductArticlesInformation
        {
            get { return (ProductArticlesInformation)GetValue(ProductArticlesInformationProperty); }
            set { SetValue(ProductArticlesInformationProperty, value); }
        }

        public IDownloadableDatasheet DownloadableDatasheetLink
        {
            // Returns null until a datasheet is bound or assigned.
            get { return (IDownloadableDatasheet)GetValue(DownloadableDatasheetLinkProperty); }
            set { SetValue(DownloadableDatasheetLinkProperty, value); }
        }
    }
}
