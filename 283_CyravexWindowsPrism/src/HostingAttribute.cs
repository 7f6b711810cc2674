// Marks a view model with the scope its instance lives in.
namespace Cyravex.Windows.Prism
{
    public enum HostingScope
    {
        LocalObject,
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class HostingAttribute : Attribute
    {
        public HostingAttribute(HostingScope scope)
        {
            Scope = scope;
        }

        public HostingScope Scope { get; }
    }
}
