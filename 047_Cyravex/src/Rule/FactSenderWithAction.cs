/*
 * Adds a FactSenderAction to a fact/sender pair, so a recorder can tell whether its sender
 * inserted or removed the fact.
 */
namespace Cyravex.Rule
{
    /// <summary>
    ///     extends the  <see cref="IFactSender" /> <see langword="interface" /> and provides a <see langword="class" />
    ///     implementation for
    ///     working with facts.
    /// </summary>
    public class FactSenderWithAction : FactSender, IFactSenderWithAction
    {
        #region IFactSenderWithAction Members

        public FactSenderAction Action { get; set; }

        #endregion
    }
}
