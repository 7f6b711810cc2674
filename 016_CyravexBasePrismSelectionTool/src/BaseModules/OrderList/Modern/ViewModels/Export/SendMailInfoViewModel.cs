/*
 * Exposes a SendMailInfo to the view together with its button text id, both taken from the primary
 * constructor argument.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Export
{
    using Cyravex.MailInfo;
    using Cyravex.Windows.Prism;

    public class SendMailInfoViewModel(SendMailInfo sendMailInfo) : ViewModelBase
    {
        #region Properties

        public string ButtonTextId => SendMailInfo.ButtonTextId;

        public SendMailInfo SendMailInfo { get; } = sendMailInfo;

        #endregion Properties
    }
}
