/*
 * Wraps a duration in months and turns it into localized text on demand.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    using Cyravex.Base.Text;
    using Cyravex.Text;
    using Cyravex.Windows.Prism;

    internal class EeoDurationViewModel : ViewModelBase
    {
        #region Constants

        private const string TextId = "OrderList.EEO.Popup.DurationFormat";

        #endregion Constants

        #region Fields

        private readonly ITextAppComponent _textAppComponent;

        #endregion Fields

        #region Constructor

        public EeoDurationViewModel(int months, ITextAppComponent textAppComponent)
        {
            _textAppComponent = textAppComponent;
            Months = months;
        }

        #endregion Constructor

        #region Properties

        public int Months { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The localized text under TextId serves as a composite format string with Months as its
        /// first argument, so it is read and formatted again on every call.
        /// </summary>
        public override string ToString() => string.Format(_textAppComponent.GetText(TextId), Months);

        #endregion Methods
    }
}
