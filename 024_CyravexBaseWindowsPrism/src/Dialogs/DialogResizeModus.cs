using System;

namespace Cyravex.Base.Windows.Prism.Dialogs
{
    /// <summary>
    /// Values are 0 and 2 with no 1; keep the numbers fixed, because the type is serializable and
    /// stored values depend on them.
    /// </summary>
    [Serializable]
    public enum DialogResizeModus
    {
        /// <summary>
        /// Das Fenster wird so dargestellt, wie es in der View festgelegt wurde.
        /// </summary>
        No = 0,
        /// <summary>
        /// Wenn ContentSize verwendet wird, wird das Fenster auf die Größe des Contents angepasst.
        /// </summary>
        Resize = 2
    }
}
