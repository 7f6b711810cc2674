/*
 * Holds one row of a suitability display: a name with optional subscript and suffix, a value, a
 * limit and its tooltip, a unit, a status image, an info tooltip, and pending, details and
 * derating flags. Only ShowDetails raises a change notification. The other properties are plain
 * auto-properties, so changes to them after construction are not announced to bindings. Each
 * constructor either fills the fields itself or chains to a fuller one, passing empty strings and
 * false in place of what it omits.
 */
using System.Windows.Media;

using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend
{
    public class SuitabilityDetailModel : BindableBase
    {
        /// <summary>
        /// Backing field for ShowDetails, set through SetProperty so that a toggle after
        /// construction notifies the view.
        /// </summary>
        private bool _showDetails;

        public string SuitabilityName { get; set; }
        public string SuitabilitySubscript { get; set; }
        public string SuitabilityNameSuffix { get; set; }
        public string SuitabilityValue { get; set; }
        public string LimitValue { get; set; }
        public string LimitTooltip { get; set; }
        public string SuitabilityUnit { get; set; }
        public ImageSource ImageSourcePath { get; set; }
        public string InfoTooltip { get; set; }
        public bool IsPending { get; set; }

        public bool ShowDetails
        {
            get
            {
                return _showDetails;
            }
            set { SetProperty(ref _showDetails, value); }
        }

        public bool IsDerated { get; set; }

        /// <summary>
        /// Starts true and no constructor changes it; only a later set turns it off.
        /// </summary>
        public bool CanHide { get; set; } = true;

        public SuitabilityDetailModel(string suitabilityName, string suitabilitySubscript, string suitabilityNameSuffix, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, bool isPending, bool showDetails, string infoTooltip, bool isDerated)
        {
            SuitabilityName = suitabilityName;
            SuitabilitySubscript = suitabilitySubscript;
            SuitabilityNameSuffix = suitabilityNameSuffix;
            SuitabilityValue = suitabilityValue;
            LimitValue = limitValue;
            // Every constructor copies the limit value into LimitTooltip; only the last
            // constructor replaces it with a separate text.
            LimitTooltip = limitValue;
            SuitabilityUnit = unit;
            ImageSourcePath = imageSourcePath;
            InfoTooltip = infoTooltip;
            IsPending = isPending;
            // ShowDetails is assigned through its setter, so SetProperty runs here too. No handler
            // can be attached yet at this point.
            ShowDetails = showDetails;
            IsDerated = isDerated;
        }

        /// <summary>
        /// Same as the constructor above but without isDerated, so IsDerated stays false.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilitySubscript, string suitabilityNameSuffix, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, bool isPending, bool showDetails, string infoTooltip)
        {
            SuitabilityName = suitabilityName;
            SuitabilitySubscript = suitabilitySubscript;
            SuitabilityNameSuffix = suitabilityNameSuffix;
            SuitabilityValue = suitabilityValue;
            LimitValue = limitValue;
            LimitTooltip = limitValue;
            SuitabilityUnit = unit;
            ImageSourcePath = imageSourcePath;
            InfoTooltip = infoTooltip;
            IsPending = isPending;
            ShowDetails = showDetails;
        }

        /// <summary>
        /// Subscript and suffix become empty strings rather than null.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, string infoTooltip, bool isPending, bool showDetails)
        {
            SuitabilityName = suitabilityName;
            SuitabilitySubscript = string.Empty;
            SuitabilityNameSuffix = string.Empty;
            SuitabilityValue = suitabilityValue;
            LimitValue = limitValue;
            LimitTooltip = limitValue;
            SuitabilityUnit = unit;
            ImageSourcePath = imageSourcePath;
            InfoTooltip = infoTooltip;
            IsPending = isPending;
            ShowDetails = showDetails;
        }

        /// <summary>
        /// A settled row without details (callers in 151's arrangement suitabilities).
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath)
            : this(suitabilityName, suitabilityValue, limitValue, unit, imageSourcePath, false, false)
        {
        }

        /// <summary>
        /// Like the constructor above, but InfoTooltip is set to an empty string instead of being
        /// passed in.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, bool isPending, bool showDetails)
        {
            SuitabilityName = suitabilityName;
            SuitabilitySubscript = string.Empty;
            SuitabilityNameSuffix = string.Empty;
            SuitabilityValue = suitabilityValue;
            LimitValue = limitValue;
            LimitTooltip = limitValue;
            SuitabilityUnit = unit;
            ImageSourcePath = imageSourcePath;
            InfoTooltip = string.Empty;
            IsPending = isPending;
            ShowDetails = showDetails;
        }

        /// <summary>
        /// Adds IsDerated to the constructor above; all other fields are filled the same way.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, bool isPending, bool showDetails, bool isDerated)
        {
            SuitabilityName = suitabilityName;
            SuitabilitySubscript = string.Empty;
            SuitabilityNameSuffix = string.Empty;
            SuitabilityValue = suitabilityValue;
            LimitValue = limitValue;
            LimitTooltip = limitValue;
            SuitabilityUnit = unit;
            ImageSourcePath = imageSourcePath;
            InfoTooltip = string.Empty;
            IsPending = isPending;
            ShowDetails = showDetails;
            IsDerated = isDerated;
        }

        /// <summary>
        /// Chains to the ten-argument constructor with empty subscript, suffix, limit, unit and
        /// info tooltip, so LimitTooltip is also empty.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, ImageSource imageSourcePath, bool isPending, bool showDetails)
            : this(
                suitabilityName, 
                string.Empty,
                string.Empty, 
                suitabilityValue, 
                string.Empty, 
                string.Empty, 
                imageSourcePath, 
                isPending, 
                showDetails, 
                string.Empty)
        {
        }

        /// <summary>
        /// A name-only row. Example: a call with a name, an image, true and false passes through
        /// the constructor above to the ten-argument one. That leaves value, limit, LimitTooltip,
        /// unit and info tooltip all empty, with IsPending true and ShowDetails false.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, ImageSource imageSourcePath, bool isPending, bool showDetails)
            :this(
                suitabilityName,
                string.Empty, 
                imageSourcePath, 
                isPending, 
                showDetails)
        {
        }

        /// <summary>
        /// Runs the eight-argument constructor that takes an info tooltip, then sets IsDerated.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, string infoTooltip, bool isPending, bool showDetails, bool isDerated)
            : this(suitabilityName, suitabilityValue, limitValue, unit, imageSourcePath, infoTooltip, isPending, showDetails)
        {
            IsDerated = isDerated;
        }

        /// <summary>
        /// Builds through the constructor above, then overwrites the LimitTooltip it had copied
        /// from limitValue, so the tooltip can differ from the limit shown.
        /// </summary>
        public SuitabilityDetailModel(string suitabilityName, string suitabilityValue, string limitValue, string unit, ImageSource imageSourcePath, string infoTooltip, bool isPending, bool showDetails, bool isDerated, string limitTooltip)
            : this(suitabilityName, suitabilityValue, limitValue, unit, imageSourcePath, infoTooltip, isPending, showDetails, isDerated)
        {
            LimitTooltip = limitTooltip;
        }
    }
}
