/*
 * Holds a required name and an optional prefix, both fixed at construction; the prefix defaults to
 * null.
 */
namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core
{
    public class Key
    {
        public Key(string name, string prefix = null)
        {
            Prefix = prefix;
            Name = name;
        }

        public string Prefix { get; }

        public string Name { get; }
    }
}
