/*
 * Declares the contract for managing editions: listing, fetching, copying, saving, deleting and
 * setting the actual one, plus edition-specific settings such as export templates, feedback URLs
 * and statistic prefix, hidden device types, Mlfbs and app modules, and replaced texts and
 * graphics.
 */
using System.Collections.Generic;
using Cyravex.MailInfo;
using Cyravex.Person;

namespace Cyravex.Business.SelectionTool.Services.Editions
{
    public interface IEditionsService
    {
        bool CanChangeEdition { get; }
        string ExportPortraitTemplateFilePath { get; }
        string ExportTemplateFilePath { get; }
        IEnumerable<string> FeedbackUrls { get; }
        string InternalEditionVersion { get; }
        bool IsEghEdition { get; }
        bool IsSomeEditionEnable { get; }
        string StatisticPrefix { get; }
        string UpdateVersionXmlUrl { get; }
        bool UseDevicePlaceholders { get; }

        void CopyEdition(string editionName);
        void DeleteEdition(string editionName, bool ask);
        /// <summary>
        /// Takes a sequence of SendMailInfo and returns one, so callers should use the returned
        /// sequence.
        /// </summary>
        IEnumerable<SendMailInfo> EditSendMailInfos(IEnumerable<SendMailInfo> infos);

        IEnumerable<EditionInfo> GetAllEditions();
        Edition GetEdition(string editionName);
        /// <summary>
        /// The getters below return ISet, so their results hold no duplicate entries.
        /// </summary>
        ISet<Cyravex.Person.Person> GetEmailContacts();
        ISet<string> GetHiddenDeviceTypes();
        ISet<string> GetHiddenMlfbs();
        string GetLocalizedFeedbackText();
        /// <summary>
        /// Maps an image's full relative path to a replacement graphic path.
        /// </summary>
        string GetReplacedGraphicPath(string imageFullRelativePath);
        ISet<Translation> GetReplacedTexts();
        bool IsAppModuleHidden(string appModuleNameTextId);
        void SaveEdition(Edition edition, string oldName);
        void SetActualEdition(string editionName, ChangeEditionReason changeEditionReason);
        void StartUp();

        string GetArticleNumberSourceForCurrentEdition();
        string GetApplicationMainType();
    }
}
