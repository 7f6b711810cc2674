/*
 * Immutable pair of a network's name and its NetworkType, which is exposed through the property
 * Network.
 */
namespace Cyravex.Plugin
{
    [PublicAPI]
    public class NetworkInfo
    {
        public NetworkInfo(string name, NetworkType type)
        {
            Name = name;
            Network = type;
        }

        public string Name { get; }

        public NetworkType Network { get; }
    }
}
