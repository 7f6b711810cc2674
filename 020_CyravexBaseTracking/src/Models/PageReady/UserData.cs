/*
 * User section of the tracking payloads: device id, mall country, sign-in status, and whether the
 * user is internal or external. Each value is read once at construction from the services passed
 * in.
 */
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Services;
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.PageReady;

public class UserData
{
    [JsonPropertyName("tstDeviceId")] public string TstDeviceId { get; }

    [JsonPropertyName("industryMallCountry")] public string IndustryMallCountry { get; }

    [JsonPropertyName("loginStatus")] public string LoginStatus { get; }

    [JsonPropertyName("type")] public string Type { get; }

    public UserData(ICommercialService commercialService, IEnvironmentService environmentService, string tstDeviceId)
    {
        TstDeviceId = tstDeviceId;
        var mallRegion = commercialService.GetMallRegion();
        // A blank region is stored as null rather than as an empty string, so the field serializes
        // as null.
        IndustryMallCountry = string.IsNullOrWhiteSpace(mallRegion) ? null : mallRegion;
        LoginStatus = commercialService.IsSignedInToMall() ? "logged_in" : "logged_out";
        Type = environmentService.IsIntranet() ? "internal" : "external";
    }
}
