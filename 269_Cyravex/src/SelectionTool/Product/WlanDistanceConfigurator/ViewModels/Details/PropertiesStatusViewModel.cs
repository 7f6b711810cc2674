/*
 * Status value object for the detail pages. It maps a completion result to one of three shared
 * instances, so pages can bind an error, warning or ok state.
 */
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details
{
    public class PropertiesStatusViewModel : ViewModelBase
    {
        #region Static Fields

        /// <summary>
        /// Created once per status; both GetStatusViewModel overloads hand out these same objects,
        /// so equal statuses yield the same instance.
        /// </summary>
        private static readonly PropertiesStatusViewModel ViewModelError = new PropertiesStatusViewModel(ErrorStatus.Error);
        private static readonly PropertiesStatusViewModel ViewModelWarning = new PropertiesStatusViewModel(ErrorStatus.Warning);
        private static readonly PropertiesStatusViewModel ViewModelOk = new PropertiesStatusViewModel(ErrorStatus.Ok);

        #endregion

        #region cTor

        public PropertiesStatusViewModel(ErrorStatus errorStatus)
        {
            ErrorStatus = errorStatus;
        }

        #endregion

        #region Props

        public ErrorStatus ErrorStatus { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// A bool can only map to Ok or Error; Warning is reachable only through the ErrorStatus
        /// overload.
        /// </summary>
        public static PropertiesStatusViewModel GetStatusViewModel(bool statusOk)
        {
            if (statusOk)
            {
                return ViewModelOk;
            }

            return ViewModelError;
        }

        /// <summary>
        /// Any status other than Ok or Warning yields the Error instance.
        /// </summary>
        public static PropertiesStatusViewModel GetStatusViewModel(ErrorStatus status)
        {
            if (status == ErrorStatus.Ok)
            {
                return ViewModelOk;
            }
            else if (status == ErrorStatus.Warning)
            {
                return ViewModelWarning;
            }

            return ViewModelError;
        }

        #endregion
    }
}
