/*
 * Mail contexts; Unknown is value 0, the default for a field that was never initialized.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public enum MailContexts
    {
        Unknown,
        OrderList,
        EditContacts,
        Eeo
    }
}
