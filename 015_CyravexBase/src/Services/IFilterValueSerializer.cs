using System.Collections.Generic;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Dient dazu, die Attribute dynamisch definierter Filter zu verwalten.
    /// </summary>
    public interface IFilterValueSerializer
    {
        /// <summary>
        /// Fasst Name / Wert-Paare in einer eindeutig zugeordneten Zeichenkette zusammen.
        /// </summary>
        string Serialize(Dictionary<string, string> values);

        /// <summary>
        /// Extrahiert Name / Wert-Paare aus einer zerialisierten Zeichenkette.
        /// </summary>
        Dictionary<string, string> Deserialize(string value);
    }
}
