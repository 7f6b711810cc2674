/*
 * Reads time-limited breaking news from an XML resource and tracks whether the news display is
 * hidden. GetBreakingNews builds the list on its first call and caches it. LoadXml resolves the
 * file through the XML resource service using two configuration values. GetOfflineNews keeps only
 * News entries that have both Title and Content and whose From/To window contains the current
 * time. GetHideStatus combines a stored flag with the state machine's current state, and
 * SetHideStatus updates that flag and notifies subscribers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.Configuration;
using Cyravex.Xml;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class BreakingNewsService : IBreakingNewsService
    {
        private readonly IStateMachineClientApplication _stateMaschineClientApplication;
        private readonly IConfiguration _configuration;
        private readonly IXmlResourceService _xmlResourceService;
        private bool _hideStatus;
        private IEnumerable<BreakingNews> _newsCache;

        public BreakingNewsService(IXmlResourceService xmlResourceService, IStateMachineClientApplication stateMaschineClientApplication, IConfiguration configuration)
        {
            _xmlResourceService = xmlResourceService;
            _stateMaschineClientApplication = stateMaschineClientApplication;
            _configuration = configuration;
            _hideStatus = true;
        }

        /// <summary>
        /// Formats are tried in this order, so a full date-time wins over a date-only match. A
        /// date-only value parses to midnight, which means a To date without a time ends visibility
        /// at the start of that day.
        /// </summary>
        private static IEnumerable<string> DateTimeFormat
        {
            get
            {
                return new List<string>
                {
                    "dd.MM.yyyy HH:mm:ss",
                    "dd.MM.yyyy"
                };
            }
        }

        public IEnumerable<BreakingNews> GetBreakingNews()
        {
            // Both sources are evaluated on the first call, so the XML is read once. Later calls
            // return the cached sequence even if the file or the time window has changed since.
            return _newsCache ?? (_newsCache = GetOfflineNews().Concat(GetOnlineNews()));
        }

        public bool GetHideStatus()
        {
            // While this state is current, the news is always reported as shown, whatever flag
            // SetHideStatus stored.
            if (_stateMaschineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
            {
                return false;
            }

            return _hideStatus;
        }

        public void SetHideStatus(bool status)
        {
            _hideStatus = status;
            // The event fires on every call, even when the value has not changed.
            ShowNewsStatusChanged?.Invoke(_hideStatus);
        }

        public event Action<bool> ShowNewsStatusChanged;

        private static bool CheckNewsIsInValidTimePeriod(XElement news)
        {
            DateTime toDateTime;
            // A missing From leaves the window open at the start. A From that fails both formats
            // also yields MinValue, with the same effect.
            DateTime fromDateTime = news.HasAttribute(Xml.Attribute.From) ? ConvertToDateTime(news.Attribute(Xml.Attribute.From)) : DateTime.MinValue;

            if (news.HasAttribute(Xml.Attribute.To))
            {
                // A To that fails both formats yields MinValue, so that entry is never shown.
                toDateTime = ConvertToDateTime(news.Attribute(Xml.Attribute.To));
            }
            else
            {
                toDateTime = DateTime.MaxValue;
            }

            // The parsed strings carry no zone, so these calls treat them as UTC and convert them
            // to local time before comparing with the local clock.
            var fromUtc = fromDateTime.ToLocalTime();
            var toUtc = toDateTime.ToLocalTime();
            return fromUtc <= DateTime.Now && DateTime.Now <= toUtc;
        }

        private static DateTime ConvertToDateTime(XAttribute dateString)
        {
            foreach (string dateTimeFormat in DateTimeFormat)
            {
                if (DateTime.TryParseExact(dateString.Value, dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime result))
                {
                    return result;
                }
            }

            // MinValue is the fallback, and each caller interprets it according to which bound it
            // fills.
            return DateTime.MinValue;
        }

        private IEnumerable<BreakingNews> GetOfflineNews()
        {
            var news = new List<BreakingNews>();
            XElement xmlDocument = LoadXml();
            if (xmlDocument == null)
            {
                return news;
            }

            // Descendants matches News elements at any depth, not only direct children of the
            // root.
            foreach (XElement element in xmlDocument.Descendants(Xml.Element.News))
            {
                IEnumerable<XElement> titleElements = element.Element(Xml.Element.Title)?.Elements();
                IEnumerable<XElement> contentElements = element.Element(Xml.Element.Content)?.Elements();
                // An entry without a Title or Content element is dropped, even if it is inside its
                // time window.
                if (titleElements != null && contentElements != null && CheckNewsIsInValidTimePeriod(element))
                {
                    var breakingNews = new BreakingNews();

                    // Each child contributes one language-to-text pair. A child missing either the
                    // Language or the Value attribute is skipped silently.
                    foreach (XElement title in titleElements)
                    {
                        string language = title.Attribute(Xml.Attribute.Language)?.Value;
                        string titleText = title.Attribute(Xml.Attribute.Value)?.Value;
                        if (language != null && titleText != null)
                        {
                            breakingNews.Title.Add(language, titleText);
                        }
                    }

                    foreach (XElement content in contentElements)
                    {
                        string language2 = content.Attribute(Xml.Attribute.Language)?.Value;
                        string contentText = content.Attribute(Xml.Attribute.Value)?.Value;
                        if (language2 != null && contentText != null)
                        {
                            breakingNews.Text.Add(language2, contentText);
                        }
                    }

                    news.Add(breakingNews);
                }
            }

            return news;
        }

        private IEnumerable<BreakingNews> GetOnlineNews()
        {
            return new List<BreakingNews>();
        }

        private XElement LoadXml()
        {
            // When no reader is returned, GetOfflineNews yields an empty list instead of failing.
            XmlReader xmlReader = _xmlResourceService.GetXmlReader(_configuration.BreakingNewsFile, _configuration.MediaInformationsPath);
            if (xmlReader == null)
            {
                return null;
            }

            return XElement.Load(xmlReader);
        }

        /// <summary>
        /// These names must match the element and attribute names in the XML exactly, because LINQ
        /// to XML lookups are case-sensitive.
        /// </summary>
        private struct Xml
        {
            public struct Element
            {
                public const string News = "News";

                public const string Title = "Title";

                public const string Content = "Content";
            }

            public struct Attribute
            {
                public const string Language = "Language";

                public const string Value = "Value";

                public const string From = "From";

                public const string To = "To";
            }
        }
    }
}
