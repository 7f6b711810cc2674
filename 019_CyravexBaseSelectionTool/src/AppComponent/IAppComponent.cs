using System;

namespace Cyravex.Base.Prism.SelectionTool.AppComponent
{
    /// <summary>
    /// The application component: the running program's session and its project file (the shell registers
    /// one instance). Declared here, below the tracking (020) and program parts that resolve it.
    /// </summary>
    public interface IAppComponent
    {
        /// <summary>
        /// Identifies this run of the program; tracking events carry it.
        /// </summary>
        Guid SessionId { get; }

        /// <summary>
        /// The project file the program works on.
        /// </summary>
        FileProperties FileProperties { get; }
    }
}
