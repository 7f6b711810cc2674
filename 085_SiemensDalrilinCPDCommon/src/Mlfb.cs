// Missing type of this part, written from its callers: an order number (MLFB) cast from and shown as its text.
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// An article order number (MLFB).
    /// </summary>
    public readonly record struct Mlfb(string Value)
    {
        public static explicit operator Mlfb(string value) => new Mlfb(value);

        public override string ToString() => Value ?? string.Empty;
    }
}
