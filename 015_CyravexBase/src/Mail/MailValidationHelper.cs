/*
 * Accepts a string only if MailAddress parses it and the parsed address equals the input exactly,
 * so display-name forms are rejected. Parse errors, including null input, return false.
 */
using System.Net.Mail;

namespace Cyravex.Base.Mail;

public static class MailValidationHelper
{
    public static bool CheckMailAddress(string mailAddress)
    {
        try
        {
            var address = new MailAddress(mailAddress);
            return address.Address == mailAddress;
        }
        catch
        {
            return false;
        }
    }
}
