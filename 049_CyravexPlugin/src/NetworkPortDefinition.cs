namespace Cyravex.Plugin
{
    /// <summary>
    /// Describes one port of an interface definition: its name, position and kind.
    /// </summary>
    [PublicAPI]
    public class NetworkPortDefinition
    {
        public NetworkPortDefinition(string name, int position, NetworkPortType networkPortType)
        {
            Name = name;
            Position = position;
            NetworkPortType = networkPortType;
        }

        public string Name { get; }

        public NetworkPortType NetworkPortType { get; }

        public int Position { get; }
    }
}
