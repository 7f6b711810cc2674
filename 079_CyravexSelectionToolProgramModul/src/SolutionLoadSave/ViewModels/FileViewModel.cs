/*
 * Wraps one server file for display in the load/save views, exposing its name, lock state and
 * last-write time formatted for the locale component's culture. The constructor rejects a null
 * file, so the null-conditional reads only return null after Dispose has cleared the references.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels
{
    public class FileViewModel : ViewModelBase
    {
        #region Construction
        public FileViewModel(ServerFile serverFile, ILocaleAppComponent localeAppComponent)
        {
            if (serverFile == null) { throw new ArgumentNullException(nameof(serverFile)); }

            _serverFile = serverFile;
            _localeAppComponent = localeAppComponent;
        }
        #endregion

        #region Properties
        public bool IsLocked =>
            _serverFile?.Status == FileStatus.Locked;

        internal bool IsServerFile =>
            _serverFile != null;

        /// <summary>
        /// Reads the locale component's current culture on each access instead of caching it; after
        /// Dispose the null file short-circuits the whole expression to null.
        /// </summary>
        public string LastWriteTimeText =>
            _serverFile?.LastWriteTime.ToString(_localeAppComponent.CurrentCulture.DateTimeFormat);

        public string Name =>
            _serverFile?.Name;

        internal ServerFile File => _serverFile;
        #endregion

        #region Methods
        public override void Dispose()
        {
            base.Dispose();

            _serverFile = null;
            _localeAppComponent = null;
        }
        #endregion

        #region Fields
        private ILocaleAppComponent _localeAppComponent;
        private ServerFile _serverFile;
        #endregion
    }
}
