/*
 * A ResourceDictionary that loads each resolved source URI once per thread. Later instances with
 * the same source merge the first loaded instance instead of loading the file again. When
 * OriginalSource and RedirectSource are set before Source, the setter records a mapping shared by
 * all threads. Any later Source that resolves to the original URI then loads the redirect target
 * instead.
 */
using System.Collections.Generic;

namespace Cyravex.Windows;

// Original from: http://stackoverflow.com/questions/1919482/wpf-4-resourcedictionary-memory-leaking

// this is a workaround for a bug in WPF4 in ResourceDictionary caching. This will do distributed caching instead.

public class SharedResourceDictionary : System.Windows.ResourceDictionary
{
    public System.Uri OriginalSource { get; set; }

    public System.Uri RedirectSource { get; set; }

    [System.ThreadStatic]
    private static Dictionary<System.Uri, System.Windows.ResourceDictionary> _sharedDictionaries;

    /// <summary>
    /// Keys are resolved original URIs. Once a mapping exists for a URI, later mappings for the
    /// same URI are ignored.
    /// </summary>
    private static readonly Dictionary<System.Uri, System.Uri> RedirectionMappings = [];

    private System.Uri _source;

    public new System.Uri Source
    {
        get => _source;
        set
        {
            System.Uri baseUri = ((System.Windows.Markup.IUriContext)this).BaseUri;
            System.Uri resolvedSourceUri = GetResolvedUri(baseUri, value);

            if (OriginalSource != null && RedirectSource != null)
            {
                ManageRedirectionMappings(baseUri, OriginalSource, RedirectSource);
            }

            // Replace the source with the remapped uri if applicable.
            if (RedirectionMappings.TryGetValue(resolvedSourceUri, out System.Uri remapped))
            {
                // The redirect target goes back through this same setter. It is resolved again,
                // cached, and can itself be redirected.
                Source = remapped;
            }
            else
            {
                _sharedDictionaries ??= [];
                _source = value;

                if (!_sharedDictionaries.TryGetValue(resolvedSourceUri, out System.Windows.ResourceDictionary resourceDictionary))
                {
                    // Only the first dictionary for a URI actually loads the file, and it becomes
                    // the cached instance. Later dictionaries for that URI leave base.Source unset
                    // and merge the cached one instead.
                    base.Source = value;
                    _sharedDictionaries[resolvedSourceUri] = this;
                }
                else
                {
                    MergedDictionaries.Add(resourceDictionary);
                }

                _sharedDictionaries.TrimExcess();
            }
        }
    }

    private static System.Uri FixFileUri(System.Uri uri)
    {
        if (uri.IsAbsoluteUri && string.Compare(uri.Scheme, System.Uri.UriSchemeFile, System.StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(uri.OriginalString, 0, System.Uri.UriSchemeFile, 0, System.Uri.UriSchemeFile.Length, System.StringComparison.OrdinalIgnoreCase) != 0)
        {
            return new System.Uri(uri.AbsoluteUri);
        }

        return uri;
    }

    private static System.Uri GetResolvedUri(System.Uri baseUri, System.Uri orgUri)
    {
        // Relative sources are combined with the base URI taken from IUriContext, so the same
        // relative path can give different keys in different places.
        return orgUri.IsAbsoluteUri ? FixFileUri(orgUri) : new System.Uri(baseUri, orgUri);
    }

    private static void ManageRedirectionMappings(System.Uri baseUri, System.Uri originalSource, System.Uri redirectSource)
    {
        System.Uri resolvedOriginalUri = GetResolvedUri(baseUri, originalSource);

        if (RedirectionMappings.TryGetValue(resolvedOriginalUri, out _))
            return;

        System.Uri resolvedRedirectUri = GetResolvedUri(baseUri, redirectSource);
        RedirectionMappings.TryAdd(resolvedOriginalUri, resolvedRedirectUri);
        
        RedirectionMappings.TrimExcess();
    }
}
