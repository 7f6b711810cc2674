/*
 * Checks that UpdateCookiesWithHttpResponse matches Set-Cookie headers to stored cookies by their
 * full name.
 */
using System.Net;
using System.Net.Http;
using Cyravex.Base.Extensions;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>Stored cookies refreshed from a response's Set-Cookie headers.</summary>
public class CookieCollectionExtensionTests
{
    [Fact]
    public void EachCookieTakesTheWholeValueOfTheHeaderWithItsOwnName()
    {
        var cookies = new CookieCollection
        {
            new Cookie("id", "1", "/", "example.com"),
            new Cookie("token", "old", "/", "example.com"),
        };
        var response = new HttpResponseMessage();
        // The idp header starts with id, so matching on the prefix alone would give id the wrong
        // value, and the token value holds equals signs after its first one.
        response.Headers.Add("Set-Cookie", new[] { "idp=other; Path=/", "id=42; Path=/", "token=YWJjZA==; Path=/" });

        var updated = cookies.UpdateCookiesWithHttpResponse(response);

        Assert.Equal("42", updated["id"]!.Value);
        // The token keeps its whole value past the first equals sign, including the trailing
        // equals signs.
        Assert.Equal("YWJjZA==", updated["token"]!.Value);
    }
}
