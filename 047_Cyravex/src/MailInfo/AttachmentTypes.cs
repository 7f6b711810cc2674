namespace Cyravex.MailInfo
{
    /// <summary>
    /// Kinds of attachment a mail may carry.
    /// </summary>
    public enum AttachmentTypes
    {
        Tia,
        Csv,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        CSV,
        None
    }
}
