/*
 * Application file commands for open, new, close, save, save as, mail and shutdown, mostly as
 * CanExecute and Execute pairs, plus helpers that read a Tia file and convert MLFBs in a graph.
 */
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using System.IO;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Microsoft.Extensions.DependencyInjection;
using System.IO.Compression;

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    public interface ICommandContext
    {
        void ConvertMlfbs(ISolutionGraph graph);

        FileProperties GetFileProperties();

        /// <summary>
        /// ReadTiaFile and OnFileOpenExecute both return LoadTiaSolutionResult; the open command
        /// adds flags for the recent files list and for making the file the current one.
        /// </summary>
        LoadTiaSolutionResult ReadTiaFile(string file, bool loadAsSolution, bool withoutMlfbConverter);
        bool IsFileOpened();

        bool OnFileOpenCanExecute();

        LoadTiaSolutionResult OnFileOpenExecute(string filePath, bool withoutMlfbConverter, bool addInRecentFiles, bool applyAsCurrentFile);

        bool OnFileNewCanExecute();

        void OnFileNewExecute(string fileName, bool inclusiveNewProject, bool inTransaction);

        bool OnShowSendMailViewerCanExecute();

        bool OnFileCloseCanExecute();

        void OnFileCloseExecute();

        bool OnFileSaveAsCanExecute();

        /// <summary>
        /// Both parameters are optional, so a call with no arguments passes null for the path and
        /// false for asCopyOnly.
        /// </summary>
        bool OnFileSaveAsExecute(string filePath = null, bool asCopyOnly = false);

        bool OnFileSaveCanExecute();

        /// <summary>
        /// The target stream comes from the caller; graphToSave is null when omitted.
        /// </summary>
        void OnFileSaveExecute(Stream solutionStream, ISolutionGraph graphToSave = null);

        void OnShowSendMailViewerExecute(MailContexts? mailContext, bool viaMailClient, object additionalInformations, MailInfo.SendMailInfo sendMailInfo);

        void OnApplicationCloseExecute();

    }
}
