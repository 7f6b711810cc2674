/*
 * Mutable holder for a company's name, display name, SAP account id and type, with no validation.
 */
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model;

public class UserCompanyData
{
    public string Name { get; set; }
    public string DisplayName { get; set; }
    public string SapAccountId { get; set; }
    public string Type { get; set; }
}
