/*
 * Holds a busy flag and a message for a busy indicator. Each setter raises a property-change
 * notification under the property's own name on every assignment, including the two the
 * constructor makes, so bound views show the initial state.
 */
namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class BusyIndicatorViewModel : CPD.Common.ViewModelBase
    {
        private bool m_IsBusy;
        private string m_Message;

        public string Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = value;
                OnPropertyChanged("Message");
            }
        }
        public bool IsBusy
        {
            get
            {
                return m_IsBusy;
            }
            set
            {
                m_IsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public BusyIndicatorViewModel(bool isBusy, string message)
        {
            IsBusy = isBusy;
            Message = message;
        }
    }
}
