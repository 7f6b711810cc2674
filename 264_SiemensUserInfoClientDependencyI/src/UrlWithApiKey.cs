/*
 * Bundles a URL and an API key into one value-equal record.
 */
using System.Net.Http.Headers;
using Microsoft.Extensions.DependencyInjection;

namespace Siemens.UserInfo.Client.DependencyInjection;

/// <summary>
/// Neither string is validated, so null or empty values pass through.
/// </summary>
public record UrlWithApiKey(string Url, string ApiKey);
