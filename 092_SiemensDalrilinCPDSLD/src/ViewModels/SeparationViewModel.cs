/*
 * Holds the band that separates inside-cabinet and outside-cabinet parts of the diagram; the band
 * spans the whole diagram width. The constructor centres the band on the end of the connection
 * below top and reads both labels from the text provider. Visibility, margins and outside text
 * width raise change notifications, so bound views update when these are set later.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class SeparationViewModel : SldViewModelBase
    {
        private Visibility m_ShowSeparationText;
        /// <summary>
        /// The width and both margins keep their default values (0 and an empty Thickness) until a
        /// caller sets them through their properties.
        /// </summary>
        private double m_TextOutsideCabinetMaxWidth;
        private Thickness m_TextInsideCabinetMargin;
        private Thickness m_TextOutsideCabinetMargin;

        /// <summary>
        /// Gets or sets show/hide seperation text
        /// </summary>
        public Visibility ShowSeperationText
        {
            get
            {
                return m_ShowSeparationText;
            }
            set
            {
                m_ShowSeparationText = value;
                OnPropertyChanged(nameof(ShowSeperationText));
            }
        }

        /// <summary>
        /// Gets or sets inside text margin
        /// </summary>
        public Thickness TextInsideCabinetMargin
        {
            get
            {
                return m_TextInsideCabinetMargin;
            }
            set
            {
                m_TextInsideCabinetMargin = value;
                OnPropertyChanged(nameof(TextInsideCabinetMargin));
            }
        }
        public Thickness TextOutsideCabinetMargin
        {
            get
            {
                return m_TextOutsideCabinetMargin;
            }
            set
            {
                m_TextOutsideCabinetMargin = value;
                OnPropertyChanged(nameof(TextOutsideCabinetMargin));
            }
        }

        /// <summary>
        /// Gets or sets Outside text max width
        /// </summary>
        public double TextOutsideCabinetMaxWidth
        {
            get
            {
                return m_TextOutsideCabinetMaxWidth;
            }
            set
            {
                m_TextOutsideCabinetMaxWidth = value;
                OnPropertyChanged(nameof(TextOutsideCabinetMaxWidth));
            }
        }

        /// <summary>
        /// Gets or sets outside cabinet text
        /// </summary>
        public string TextOutsideCabinet { get; set; }

        /// <summary>
        /// Gets or sets inside cabinet text
        /// </summary>
        public string TextInsideCabinet { get; set; }

        public SeparationViewModel(double left, double top, ITextProvider textProvider, bool showInsideOutsideText, double sldWidth)
        {
            Width = sldWidth;
            Height = SldConstants.SeparationHeight;
            Left = left;
            // Example: top 100, ConnectionLength 30 and Height 20 give Top 120, so the band spans
            // 120 to 140 and is centred at 130.
            Top = top + SldConstants.ConnectionLength - Height / 2.0;
            // A null provider leaves both texts null. These auto properties raise no change
            // notification, so changing them later does not update bound views.
            TextInsideCabinet = textProvider?.GetText("InsideCabinet");
            TextOutsideCabinet = textProvider?.GetText("OutsideCabinet");
            // Hidden, rather than Collapsed, keeps the text's layout space when the text is not
            // shown. Assigning through the property also raises the notification.
            ShowSeperationText = showInsideOutsideText ? Visibility.Visible : Visibility.Hidden;
            AutomationIdProperties = "SeparationProperties";
            AutomationIdSymbol = "SeparationSymbol";
        }
    }
}
