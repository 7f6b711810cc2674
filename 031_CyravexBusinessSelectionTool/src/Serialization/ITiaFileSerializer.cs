/*
 * Declares XML serialization of a solution graph with its structured context container: reading
 * from a file path or an XElement, writing to a path, a Stream or a returned XElement, and a
 * settable Version string.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Structures;
using System.IO;
using System.Xml.Linq;

namespace Cyravex.Business.SelectionTool.Serialization
{
    public interface ITiaFileSerializer
    {
        ISolutionGraph SolutionGraph { get; }

        StructuredContextContainer StructuredContextContainer { get; }

        void Deserialize(string file);

        void Deserialize(XElement rootElement);

        void Serialize(string target);

        void Serialize(Stream target);

        XElement Serialize();

        string Version { get; set; }
    }
}
