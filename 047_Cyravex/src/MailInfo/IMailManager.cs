/*
 * Contract for editing a sequence of send-mail infos, returning the resulting infos.
 */
using System.Collections.Generic;

namespace Cyravex.MailInfo
{
    public interface IMailManager
    {
        IEnumerable<SendMailInfo> EditSendMailInfos(IEnumerable<SendMailInfo> infos);
    }
}
