// Missing from the first commit: the user information that the web shop answers for a signed-in user (members as 077's mall services read them).
namespace Siemens.UserInfo.Client.Models.Mall.Response;

public class MallUserResponse
{
    public string? GivenName { get; set; }

    public string? Surname { get; set; }

    public string? Email { get; set; }

    public string? CountryCode { get; set; }

    public MallCompany? PrimaryCompany { get; set; }

    public List<MallCompany>? RecentlySwitchedAccounts { get; set; }

    public List<MallCompany>? AdditionalCompanies { get; set; }
}
