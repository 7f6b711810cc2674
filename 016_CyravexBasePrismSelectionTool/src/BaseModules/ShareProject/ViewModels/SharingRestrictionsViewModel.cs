/*
 * Edits the restrictions of an existing share in a popup: how long the link stays valid and
 * whether a password is needed. The constructor maps the info's ExpireDate onto one of four option
 * keys and its password flag onto mode all or some. On OK, the chosen keys are written back into
 * the same info object, which ShareProjectViewModel then sends to the server.
 */
using System.Collections.Generic;
using Cyravex.Base.ValueObjects;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.ViewModels
{
    internal class SharingRestrictionsViewModel : BasePopupViewModel
    {
        /// <summary>
        /// Day count used by the custom option; it is filled from ExpireDate only when that value
        /// maps to custom.
        /// </summary>
        private int _actualDaysTillExpire;
        private IList<string> _expireDates;
        private string _selectedExpireDate;
        private string _selectedSharingMode;
        private ServerSharingInfo _sharingInfo;
        private IList<string> _sharingModes;

        /// <summary>
        /// Requires a non-null info, since InitRestrictions reads it without a null check.
        /// </summary>
        public SharingRestrictionsViewModel(ServerSharingInfo sharingInfo)
        {
            SharingInfo = sharingInfo;
            InitRestrictions();
        }

        public int ActualDaysTillExpire
        {
            get
            {
                return _actualDaysTillExpire;
            }
            set
            {
                _actualDaysTillExpire = value;
                RaisePropertyChanged("ActualDaysTillExpire");
            }
        }

        public IList<string> ExpireDates
        {
            get
            {
                return _expireDates;
            }
            set
            {
                _expireDates = value;
                RaisePropertyChanged("ExpireDates");
            }
        }

        public string Password
        {
            get
            {
                return _sharingInfo?.Password;
            }
            // Password edits go straight into the shared info object as they are typed, before OK
            // is pressed, and set HasPassword from whether the text is empty.
            set
            {
                if(_sharingInfo == null)
                {
                    return;
                }

                _sharingInfo.Password = value;
                _sharingInfo.HasPassword = !string.IsNullOrEmpty(value);
                PasswordChanged = true;
                RaisePropertyChanged("Password");
                RefreshCommands();
            }
        }

        public bool PasswordChanged { get; set; }

        public string SelectedExpireDate
        {
            get
            {
                return _selectedExpireDate;
            }
            set
            {
                _selectedExpireDate = value;
                RaisePropertyChanged("SelectedExpireDate");
            }
        }

        public string SelectedSharingMode
        {
            get
            {
                return _selectedSharingMode;
            }
            set
            {
                _selectedSharingMode = value;
                RaisePropertyChanged("SelectedSharingMode");
            }
        }

        public ServerSharingInfo SharingInfo
        {
            get
            {
                return _sharingInfo;
            }
            set
            {
                _sharingInfo = value;
                RaisePropertyChanged("SharingInfo");
            }
        }

        public IList<string> SharingModes
        {
            get
            {
                return _sharingModes;
            }
            set
            {
                _sharingModes = value;
                RaisePropertyChanged("SharingModes");
            }
        }

        private void InitRestrictions()
        {
            SharingModes = new List<string>
            {
                "all",
                "some"
            };

            ExpireDates = new List<string>
            {
                "non",
                ShareProjectConstants.ExpireDateOption_7,
                "30",
                "custom"
            };

            double? expireDate = _sharingInfo.ExpireDate;

            // Mapping example: null gives non, exactly 7 gives the seven-day option, 12 or 30 give
            // 30, and 3 or 45.9 give custom with ActualDaysTillExpire set to the value cast to
            // int, so 45.9 becomes 45.
            if(expireDate == null)
            {
                SelectedExpireDate = "non";
            }
            else if(expireDate == 7)
            {
                SelectedExpireDate = ShareProjectConstants.ExpireDateOption_7;
            }
            else if(expireDate <= 30 && expireDate > 7)
            {
                SelectedExpireDate = "30";
            }
            else if(expireDate < 7 || expireDate > 30)
            {
                SelectedExpireDate = "custom";
                ActualDaysTillExpire = (int)expireDate.Value;
            }

            SelectedSharingMode = _sharingInfo.HasPassword ? "some" : "all";
        }

        protected override bool OnOkCommandCanExecute()
        {
            // OK is blocked only when the password was edited, mode some is chosen and the
            // password is empty; an untouched password never blocks it.
            if(PasswordChanged && SelectedSharingMode == "some" && string.IsNullOrEmpty(Password))
            {
                return false;
            }

            return base.OnOkCommandCanExecute();
        }

        protected override void OnOkCommandExecute()
        {
            base.OnOkCommandExecute();

            // non clears the expiry, custom uses the day count, and the fixed options are parsed
            // as numbers; if parsing fails, ExpireDate keeps its old value.
            if(SelectedExpireDate == "non")
            {
                SharingInfo.ExpireDate = null;
            }
            else if(SelectedExpireDate == "custom")
            {
                SharingInfo.ExpireDate = ActualDaysTillExpire;
            }
            else
            {
                double expireDate;

                if(double.TryParse(SelectedExpireDate, out expireDate))
                {
                    SharingInfo.ExpireDate = expireDate;
                }
            }

            // Mode all only clears HasPassword; any Password text is left on the info.
            if(SelectedSharingMode == "all")
            {
                SharingInfo.HasPassword = false;
            }
        }
    }
}
