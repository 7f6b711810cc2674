/*
 * Static helpers that map file paths under the web root or the shared content folder to URLs, join
 * URL segments, and read configuration through the service locator. IsSiemensEnvironment caches a
 * TargetServer check and gates IsSiemensIntranet, which then reads a request header whose name
 * comes from configuration.
 */
using System;
using System.IO;
using System.Linq;
using Cyravex.Business.Configuration;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.TstCloud.Business.Web.Services;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using System.Web;

namespace Cyravex.TstCloud.Business.Web.Helpers
{
    public static class WebUrlHelper
    {
        /// <summary>
        /// Null until IsSiemensEnvironment is first read, then kept for the process lifetime, so
        /// later TargetServer changes are not seen.
        /// </summary>
        private static bool? _isSiemensEnvironment;
        public static bool IsSiemensEnvironment
        {
            get
            {
                if (!_isSiemensEnvironment.HasValue)
                {
                    var configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
                    _isSiemensEnvironment = configuration.TargetServer.Contains("Siemens");
                }
                return _isSiemensEnvironment.Value;
            }
        }

        public static string GetServerMapPath(IWebHostEnvironment host, string url)
        {
            return Path.GetFullPath(host.WebRootPath + "/" + url);
        }

        public static string Combine(string appPath, params string[] paths)
        {
            if (string.IsNullOrEmpty(appPath))
            {
                throw new ArgumentNullException("appPath");
            }

            var baseUri = new Uri(appPath);
            var combinedPath = paths.Aggregate(baseUri.AbsoluteUri, (current, path) => current.TrimEnd('/') + "/" + path.TrimStart('/'));

            var montyResult = new Uri(combinedPath);

            return montyResult.AbsoluteUri;
        }

        public static string GetDomain(Uri url)
        {
            return url.Scheme + "://" + url.Host + (url.Port == 80 ? string.Empty : ":" + url.Port);
        }

        public static bool IsSiemensIntranet(HttpRequest request)
        {
            if (!IsSiemensEnvironment)
                return false;

            var config = ServiceLocator.Current.GetInstance<IConfiguration>();
            // A missing header leaves value empty, so FirstOrDefault yields null and the method
            // returns false.
            request.Headers.TryGetValue(config.OriginalRemoteNet, out StringValues value);
            var remoteNet = value.FirstOrDefault();

            return !string.IsNullOrEmpty(remoteNet) && remoteNet.Equals("intranet", StringComparison.CurrentCultureIgnoreCase);
        }

        public static string PhysicalPathToUrl(IWebHostEnvironment host, string physicalPath, bool allowFileMovement = true)
        {
            if (string.IsNullOrEmpty(physicalPath))
            {
                var exception = new ArgumentException("physicalPath cannot be null");
                GLog.Error("Possible manipulation of the PhysicalPath or its sources: " + exception.Message, exception);
                throw exception;
            }

            var serverMapPath = GetServerMapPath(host, "/");

            if (physicalPath.Contains(serverMapPath))
            {
                var url = physicalPath.Replace(serverMapPath, "").Replace("\\", "/");
                // With web root "C:\site\" and path "C:\site\img\a.png", the root is removed,
                // backslashes become slashes, and the result is "img/a.png".
                return !url.StartsWith("/") ? url : url.Substring(1, url.Length - 1);
            }

            var tstConfiguration = ServiceLocator.Current.GetInstance<ITstWebConfiguration>();
            var relativeUrl = "";

            if (physicalPath.Contains(tstConfiguration.SharedContentPath))
            {
                // Keeps the text after the first occurrence of SharedContentPath, up to any second
                // occurrence.
                relativeUrl = physicalPath.Split(tstConfiguration.SharedContentPath, StringSplitOptions.None)[1].Replace("\\", "/");
            }

            return tstConfiguration.TstStaticFileRequestPathBase + "/" + relativeUrl.TrimStart(new[] { '/', '\\' });

        }

        public static string EncodeUrl(string url)
        {
            // Form-style encoding, so spaces become '+'.
            return HttpUtility.UrlEncode(url);
        }
    }
}
