/*
 * Holds the displayed state of one assistant tile (title, information text, enabled flag, click
 * action and status) and reports each property assignment through PropertyChanged so a bound view
 * can refresh. Setting Status also derives StatusIcon, but StatusIcon stays publicly settable, and
 * the next status assignment overwrites it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;

namespace Siemens.Dalrilin.CPD.CpdAssistant.Model
{
    public class CpdAssistantTile : ICpdAssistantTile, INotifyPropertyChanged
    {
        private bool m_IsEnabled;

        /// <summary>
        /// Only stored and announced here; this class never invokes it.
        /// </summary>
        private Action m_OnClickCommandAction;

        private IconType m_StatusIcon;

        private Status m_Status;

        private string m_Title;

        private string m_Information;

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
                OnPropertyChanged();
            }
        }

        public string Information
        {
            get
            {
                return m_Information;
            }
            set
            {
                m_Information = value;
                OnPropertyChanged();
            }
        }

        public bool IsEnabled
        {
            get
            { 
                return m_IsEnabled; 
            }
            set 
            { 
                m_IsEnabled = value; 
                OnPropertyChanged(); 
            }
        }

        public Action OnClickCommandAction
        {
            get 
            { 
                return m_OnClickCommandAction; 
            }
            set 
            { 
                m_OnClickCommandAction = value;
                OnPropertyChanged();
            } 
        }

        public Status Status 
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
                // Success, Error and Warning map to their matching icons, and any other value,
                // including None, clears the icon. The StatusIcon setter raises its own
                // notification first, so listeners see StatusIcon change before Status.
                switch (m_Status)
                {
                    case Status.Success:
                        StatusIcon = IconType.SuccessIcon;
                        break;
                    case Status.Error:
                        StatusIcon = IconType.ErrorIcon;
                        break;
                    case Status.Warning:
                        StatusIcon = IconType.WarningIcon;
                        break;
                    default:
                        StatusIcon = IconType.None;
                        break;
                }
                OnPropertyChanged();
            } 
        }

        public IconType StatusIcon
        { 
            get 
            {
                return m_StatusIcon; 
            }
            set
            {
                m_StatusIcon = value;
                OnPropertyChanged();
            }
        }

        public CpdAssistantTile()
        {
            // Going through the property rather than the field runs the icon mapping, so a new
            // tile starts with IconType.None; no handler can be attached yet, so the raised events
            // reach no one.
            Status = Status.None;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, e.g. "Title" from
        /// the Title setter. The event fires on every assignment, even when the value is unchanged.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
