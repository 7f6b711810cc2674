// Missing from the first commit: the interface of CustomerSupportSerializationService (written from it and its callers).
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport;

public interface ICustomerSupportSerializationService
{
    void WriteCustomerSupportStatistics(ISolutionGraph solutionGraph);

    bool SerializeSolutionGraph(string solutionGraphAsString, out ISolutionGraph solutionGraph);
}
