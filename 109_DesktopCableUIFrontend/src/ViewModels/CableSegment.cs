/*
 * Holds the display values of one cable segment for binding. Each setter goes through SetProperty,
 * which stores the value and raises PropertyChanged only when it differs. No property depends on
 * another, so callers must keep them consistent themselves.
 */
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.Significance;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class CableSegment : BindableBase
    {
        /// <summary>
        /// Width is kept as text and starts at "0" so a binding has a value before the first
        /// assignment.
        /// </summary>
        private string _segmentWidth = "0";
        private bool _isVisible;
        /// <summary>
        /// Nullable, so an unassigned segment has no length rather than zero.
        /// </summary>
        private SZDouble ? _cableLength;
        /// <summary>
        /// Starts empty instead of null so text bindings get a string from the start.
        /// </summary>
        private string _cableText = string.Empty;
        private bool _isTrailChainCable;
        private bool _isInsideCabinet;

        public string SegmentWidth
        {
            get
            {
                return _segmentWidth;
            }
            set
            {
                SetProperty(ref _segmentWidth, value, "SegmentWidth");
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                SetProperty(ref _isVisible, value, "IsVisible");
            }
        }

        public SZDouble ? CableLength
        {
            get
            {
                return _cableLength;
            }
            set
            {
                SetProperty(ref _cableLength, value, "CableLength");
            }
        }

        public string CableText
        {
            get
            {
                return _cableText;
            }
            set
            {
                SetProperty(ref _cableText, value, "CableText");
            }
        }

        public bool IsTrailChainCable
        {
            get
            {
                return _isTrailChainCable;
            }
            set
            {
                SetProperty(ref _isTrailChainCable, value, "IsTrailChainCable");
            }
        }

        public bool IsInsideCabinet
        {
            get { return _isInsideCabinet; }
            set
            {
                SetProperty(ref _isInsideCabinet, value, "IsInsideCabinet");
            }
        }
    }
}
