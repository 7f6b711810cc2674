/*
 * Declares price lookup and popup or link opening actions, each keyed by an mlfb string.
 */
namespace Cyravex.Plugin;

internal interface IControlServices {
    Task<string> GetPriceForDisplayAsync(string mlfb, int quantity);
    void OpenArticlePopup(string mlfb, ArticleDetailsFooterButton footerButton);
    void OpenSiosLink(string mlfb);
    void OpenCertificateLink(string mlfb);
}
