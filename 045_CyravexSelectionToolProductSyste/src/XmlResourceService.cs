/*
 * Resolves paths to XML and product-definition files under a data root. The root is the assembly
 * directory, joined with a data folder when one is configured. A missing root or required file
 * raises XmlResourceServiceException. Every path lookup goes through GetDataLocation, so the root
 * directory is checked again on each call. GetXmlReader resolves a checked path and passes it to
 * an XmlCache held by this instance. Embedded resources are found separately, by name suffix, in
 * this assembly's manifest.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.ProductSystem.XML
{
    public class XmlResourceService : IXmlResourceService
    {
        public const string CapdFileExtension = ".capd";

        private readonly IConfiguration _configuration;
        private readonly IAppAssemblyService _appAssemblyService;
        /// <summary>
        /// Each service instance creates its own XmlCache, which GetXmlReader uses for every reader
        /// it returns.
        /// </summary>
        private readonly XmlCache _xmlCache = new XmlCache();

        public XmlResourceService(IConfiguration configuration, IAppAssemblyService appAssemblyService)
        {
            _configuration = configuration;
            _appAssemblyService = appAssemblyService;
        }

        /// <summary>
        /// When pathWithPattern is true the existence check is skipped, so the returned path may
        /// name a file that is not on disk.
        /// </summary>
        public string GetApplicationDataXmlPath(string xmlFile, bool pathWithPattern = false)
        {
            if (string.IsNullOrEmpty(xmlFile))
            {
                return null;
            }

            // The match is case-sensitive and can fall anywhere in the name, so
            // "MyTechnicalData.xml" resolves to
            // root\ApplicationData\Technical\MyTechnicalData.xml, while "technical.xml" goes to
            // ApplicationData\Other.
            var inFolder = xmlFile.Contains("Technical") ? @"ApplicationData\Technical" : @"ApplicationData\Other";
            return GetLocation(xmlFile, inFolder, !pathWithPattern);
        }

        public string GetDataLocation()
        {
            var rootDirectory = _appAssemblyService.AssemblyDirectory;
            // A null or empty DataFolderPath uses the assembly directory itself; a rooted
            // DataFolderPath replaces it, since Path.Combine drops earlier parts when a later one
            // is rooted.
            var dataDirectory = string.IsNullOrEmpty(_configuration.DataFolderPath) ?
                rootDirectory
                : Path.Combine(rootDirectory, _configuration.DataFolderPath);

            if (!Directory.Exists(dataDirectory))
            {
                throw new XmlResourceServiceException($"The directory '{dataDirectory}' does not exist.");
            }

            return dataDirectory;
        }

        public Stream GetEmbeddedResourceAsStream(string file, string baseFolder)
        {
            var assembly = typeof(XmlResourceService).Assembly;
            // Manifest names are dot-separated, so baseFolder "Xsl" and file "a.xsl" match any
            // resource ending in "Xsl.a.xsl"; the first such name wins.
            var manifestResourceName = assembly.GetManifestResourceNames().FirstOrDefault(item => item.EndsWith(baseFolder + "." + file));

            if (string.IsNullOrEmpty(manifestResourceName))
            {
                throw new XmlResourceServiceException("no xsl resource found.");
            }

            var stream = assembly.GetManifestResourceStream(manifestResourceName);
            if (stream == null)
            {
                throw new XmlResourceServiceException("xml file stream is null");
            }

            return stream;
        }

        /// <summary>
        /// Throws if root\baseFolder\xmlFile does not exist, otherwise returns that combined path.
        /// </summary>
        public string GetLocation(string xmlFile, string baseFolder)
        {
            var location = Path.Combine(GetDataLocation(), baseFolder, xmlFile);
            if (!File.Exists(location))
            {
                throw new XmlResourceServiceException($"The path '{location}' could not be found.");
            }

            return GetLocation(xmlFile, baseFolder, true);
        }

        private string GetLocation(string xmlFile, string baseFolder, bool withFileExistCheck)
        {
            var location = Path.Combine(GetDataLocation(), baseFolder, xmlFile);
            if (withFileExistCheck && !File.Exists(location))
            {
                throw new XmlResourceServiceException($"The path '{location}' could not be found.");
            }

            return location;
        }

        /// <summary>
        /// Expects the layout root\Name\Name.capd, so "Foo" gives root\Foo\Foo.capd; a missing file
        /// yields null, though a missing data root still throws.
        /// </summary>
        public string GetPathOfProductDefinitionGraph(string deviceFamilyName)
        {
            if (string.IsNullOrEmpty(deviceFamilyName))
            {
                return null;
            }

            var location =
                Path.Combine(GetDataLocation(), deviceFamilyName, deviceFamilyName + CapdFileExtension);

            if (!File.Exists(location))
            {
                return null;
            }

            return location;
        }

        /// <summary>
        /// Null or empty arguments return null, but a file missing on disk throws through
        /// GetLocation; cacheXml is passed on to the cache unchanged.
        /// </summary>
        public XmlReader GetXmlReader(string xmlFile, string baseFolder, bool cacheXml = true)
        {
            if (string.IsNullOrEmpty(xmlFile))
            {
                return null;
            }

            if (string.IsNullOrEmpty(baseFolder))
            {
                return null;
            }

            var xsdPath = GetLocation(xmlFile, baseFolder);
            return _xmlCache.GetXmlReader(xsdPath, cacheXml);
        }
    }

    /// <summary>
    /// Raised by the service when the data directory, a data file or an embedded resource cannot be
    /// found.
    /// </summary>
    public class XmlResourceServiceException : Exception
    {
        public XmlResourceServiceException()
        {
        }

        public XmlResourceServiceException(string message) : base(message)
        {
        }

        public XmlResourceServiceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
