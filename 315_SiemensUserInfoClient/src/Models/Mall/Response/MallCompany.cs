// Missing from the first commit: a company account of a web shop user.
namespace Siemens.UserInfo.Client.Models.Mall.Response;

public class MallCompany
{
    public string? Name { get; set; }

    public string? Name2 { get; set; }

    public string? SapAccountId { get; set; }
}
