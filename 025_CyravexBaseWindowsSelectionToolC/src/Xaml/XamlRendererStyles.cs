/*
 * Process-wide singleton that loads XAML resource dictionary files and answers style lookups from
 * them. AddElementToResourceDictionary loads each file once, keyed by its last path segment. It
 * looks first under the configured data folder, then searches the executing assembly's folder
 * tree. GetStyleByStyleName returns a cached Property-to-Value map, or builds one by scanning the
 * loaded dictionaries for an element whose Key matches the name. Dictionaries must be added before
 * lookups, or a style lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Cyravex.Business.Configuration;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

internal class XamlRendererStyles
{
    /// <summary>
    /// The instance is created when the class is first used, so an IConfiguration must already be
    /// resolvable through ServiceLocator.Current by then.
    /// </summary>
    private static readonly XamlRendererStyles Instance = new XamlRendererStyles();
    private readonly Dictionary<string, XElement> _resourceDictionaries;
    /// <summary>
    /// Maps a style name to its property/value map. InterpetStyle fills it lazily, and nothing
    /// shown here clears it.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> _stylesDictionaries;
    private readonly string _location;
    private readonly IConfiguration _configuration;

    public string ImageRootPath => _configuration.DataFolderPath;

    private XamlRendererStyles()
    {
        _configuration = ServiceLocator.Current.GetInstance<IConfiguration>();

        _resourceDictionaries = new Dictionary<string, XElement>();
        _stylesDictionaries = new Dictionary<string, Dictionary<string, string>>();

        var executableLocation = AppDomain.CurrentDomain.BaseDirectory;
        // A null DataFolderPath falls back to the executable folder itself.
        _location = Path.Combine(executableLocation, ImageRootPath ?? "");
    }

    public void AddElementToResourceDictionary(string fileName)
    {
        // Only the text after the last '/' is used as the key, so "Styles/Shapes.xaml" is stored
        // as "Shapes.xaml". Two files with the same name in different folders therefore count as
        // one, and the second is never loaded.
        var dictionaryLocationArray = fileName.Split(Convert.ToChar("/"));
        if (!_resourceDictionaries.Keys.Contains(dictionaryLocationArray[dictionaryLocationArray.Length - 1]))
        {
            // The fallback search below runs only when the file is missing under the data folder's
            // PotentialDistribution subfolder.
            var uriFileName = _location + "\\PotentialDistribution\\" + fileName;

            if (!File.Exists(uriFileName))
            {
                // try to find resource dictionary in children executable folder.
                var appLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                if (appLocation == null)
                {
                    throw new Exception("");
                }
                // This searches every subfolder using fileName as the pattern, and the first match
                // is taken when several files exist.
                var path = Directory.GetFiles(appLocation, fileName, SearchOption.AllDirectories);

                if (!path.Any())
                {
                    throw new FileNotFoundException(string.Concat("file '", fileName, "' could not found."));
                }

                uriFileName = path.FirstOrDefault();
            }

            // Load throws on missing or malformed XML, and the dictionary is then left without an
            // entry for this key.
            var xElement = XElement.Load(uriFileName);
            _resourceDictionaries.Add(dictionaryLocationArray[dictionaryLocationArray.Length - 1], xElement);
        }
    }

    public static XamlRendererStyles GetInstance()
    {
        return Instance;
    }

    public Dictionary<string, string> GetStyleByStyleName(string styleName)
    {
        // A cached style is returned directly. On a miss the loaded dictionaries are scanned, and
        // a style that is not found is not cached, so the next call searches again.
        return _stylesDictionaries.Keys.Contains(styleName)
            ? _stylesDictionaries.GetKeyValue(styleName)
            : ReadStyleFromResourceDictionary(styleName);
    }

    /// <summary>
    /// Each child's Property and Value attributes become one map entry. Children lacking either
    /// attribute are skipped, and a repeated Property makes Add throw.
    /// </summary>
    private Dictionary<string, string> InterpetStyle(string styleName, XElement xElement)
    {
        var styleDictionary = new Dictionary<string, string>();

        foreach (var propertyElement in xElement.Elements())
        {
            var propertyAttribute = propertyElement.Attribute(XName.Get("Property"));
            var valueAttribute = propertyElement.Attribute(XName.Get("Value"));
            if (propertyAttribute != null && valueAttribute != null)
            {
                styleDictionary.Add(propertyAttribute.Value, valueAttribute.Value);
            }
        }
        // Caching here works because GetStyleByStyleName checks the cache first. A second call for
        // the same name would make Add throw.
        _stylesDictionaries.Add(styleName, styleDictionary);

        return styleDictionary;
    }

    private Dictionary<string, string> ReadStyleFromResourceDictionary(string styleName)
    {
        foreach (var resourceDictionary in _resourceDictionaries)
        {
            foreach (var styleElement in resourceDictionary.Value.Elements())
            {
                // Only the attribute's local name is checked, so a namespaced Key such as x:Key
                // matches too. The first matching element found wins.
                if (styleElement.Attributes().Any(xAttribute => xAttribute.Name.LocalName == "Key" && xAttribute.Value == styleName))
                {
                    return InterpetStyle(styleName, styleElement);
                }
            }
        }

        return null;
    }
}
