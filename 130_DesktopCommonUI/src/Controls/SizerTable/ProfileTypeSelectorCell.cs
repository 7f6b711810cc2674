/*
 * A cell that holds three separate flags for the profile kinds, plus a validity flag, as
 * dependency properties for its default style to bind to. The class itself does not keep the three
 * flags exclusive, so which flags are set at once is left to whoever sets them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls.SizerTable {
    /// <summary>
    /// A cell used for the selection of the profile type (trapeze, triangle, stepwise). It displays up to three small images of the available profiles
    /// and lets the user select one of them
    /// </summary>
    public class ProfileTypeSelectorCell : SizerTableCellBase {

        /// <summary>
        /// The three profile flags all default to false, so a new cell starts with no profile
        /// selected.
        /// </summary>
        public static readonly DependencyProperty IsTrapezeCheckedProperty = DependencyProperty.Register(
            nameof(IsTrapezeChecked), typeof(bool), typeof(ProfileTypeSelectorCell), new PropertyMetadata(false));

        public static readonly DependencyProperty IsTriangleCheckedProperty = DependencyProperty.Register(
            nameof(IsTriangleChecked), typeof(bool), typeof(ProfileTypeSelectorCell), new PropertyMetadata(false));

        public static readonly DependencyProperty IsStepwiseCheckedProperty = DependencyProperty.Register(
            nameof(IsStepwiseChecked), typeof(bool), typeof(ProfileTypeSelectorCell), new PropertyMetadata(false));

        /// <summary>
        /// IsValid defaults to true, so a cell counts as valid until something sets it false.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(
            "IsValid", typeof(bool), typeof(ProfileTypeSelectorCell), new PropertyMetadata(true));

        static ProfileTypeSelectorCell() {
            // Points the default style key at this type, so the control takes its template from a
            // style keyed on ProfileTypeSelectorCell.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProfileTypeSelectorCell), new FrameworkPropertyMetadata(typeof(ProfileTypeSelectorCell)));
        }

        public bool IsTrapezeChecked {
            get { return (bool)GetValue(IsTrapezeCheckedProperty); }
            set { SetValue(IsTrapezeCheckedProperty, value); }
        }

        public bool IsTriangleChecked {
            get { return (bool)GetValue(IsTriangleCheckedProperty); }
            set { SetValue(IsTriangleCheckedProperty, value); }
        }

        public bool IsStepwiseChecked {
            get { return (bool)GetValue(IsStepwiseCheckedProperty); }
            set { SetValue(IsStepwiseCheckedProperty, value); }
        }

        public bool IsValid {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
    }
}
