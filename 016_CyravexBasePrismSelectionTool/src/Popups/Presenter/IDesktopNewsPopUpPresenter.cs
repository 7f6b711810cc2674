namespace Cyravex.Base.Prism.SelectionTool.Popups.Presenter
{
    using System.Collections.Generic;
    using Cyravex.Base.Prism.SelectionTool.Models;

    /// <summary>
    /// Interface for presenting <see cref="MediaPopUpData"/> with the PopUp.
    /// </summary>
    public interface IDesktopNewsPopUpPresenter
    {
        /// <summary>
        /// Shows desktop news PopUps.
        /// </summary>
        /// <param name="notHiddenMediaPopUpData">The desktop PopUps to show.</param>
        void ShowDesktopNewsPopups(IEnumerable<MediaPopUpData> notHiddenMediaPopUpData);
    }
}
