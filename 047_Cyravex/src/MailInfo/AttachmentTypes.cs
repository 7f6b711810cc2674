namespace Cyravex.MailInfo
{
    /// <summary>
    /// Kinds of attachment a mail may carry.
    /// </summary>
    public enum AttachmentTypes
    {
        Tia,
        Csv,
    }
}
