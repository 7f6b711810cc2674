/*
 * Wraps one recent-project file entry for display, giving its name without the TIA extension, its
 * platform, and its last write time formatted in the text provider's current culture. IsSelected
 * raises a change notification on every set, even when the value is unchanged.
 */
using Cyravex.IO;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.ViewModels
{
    public class FileInfoViewModel : ViewModelBase
    {
        private readonly ITextProvider<string> _textProvider;

        private bool _isSelected;

        internal readonly FileInfo FileInfo;

        public FileInfoViewModel(FileInfo fileInfo, ITextProvider<string> textProvider)
        {
            FileInfo = fileInfo;
            _textProvider = textProvider;
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public string LastWriteTime => FileInfo.LastWriteTime.ToString(_textProvider.CurrentCulture) ?? "";

        public string Name => PathHelper.GetFileNameWithoutTiaExtension(FileInfo.Name);

        public FilePlatforms Platform => FileInfo.Platform;
    }
}
