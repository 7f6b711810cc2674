// Missing from the first commit: the writer of an AutomationML file (program name and id), which the export writes into the file's additional information.
namespace Cyravex.Aml.Common.Serialization;

public class WriterHeader
{
    public string Name { get; set; }

    public string Id { get; set; }
}
