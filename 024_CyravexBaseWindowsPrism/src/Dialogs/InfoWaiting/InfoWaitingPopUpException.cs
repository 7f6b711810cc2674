/*
 * Exception thrown by the waiting popup service, for example when StartWaitingPopUp gets a time of
 * zero or less; standard three constructors.
 */
using System;

namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;

public class InfoWaitingPopUpException : Exception
{
    #region C'Tor/D'Tor
    public InfoWaitingPopUpException()
    {
    }

    public InfoWaitingPopUpException( string message ) : base( message )
    {
    }

    public InfoWaitingPopUpException( string message, Exception inner ) : base( message, inner )
    {
    }
    #endregion
}
