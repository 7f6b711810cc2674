namespace Cyravex.Base.Ui
{
    /// <summary>
    /// In case an <see cref="IFrameworkElementLogicalChildAccess"/> cannot access <code>AddLogicalChild(object child)</code>,
    /// this interface is used, to provide a wrapper to append/remove it in a logical way.
    /// </summary>
    /// <remarks>
    /// Even though this interface is called an internal bypass function, this should not be used as such. This is not
    /// like Microsofts `InternalsVisibleToAttribute`; this acts differently.
    /// </remarks>
    public interface IFrameworkElementLogicalChildAccess
    {
        /// <summary>
        /// Adds the <see cref="child"/> as a (new) <see cref="FrameworkContentElement.Parent"/>
        /// </summary>
        /// <param name="child">The <see cref="FrameworkContentElement"/> to be associated as a logical parent</param>
        void AddLogicalChildExternal(object child);


        /// <summary>
        /// Tears down the relation from <see cref="child"/> to be associated as a an
        /// <see cref="IFrameworkElementLogicalChildAccess.AddLogicalChildExternal"/>.
        /// Even though this might wind up in a memory leak, this is sometime desired, and therefore, necessary.
        /// </summary>
        void RemoveLogicalChildExternal(object child);
    }
}
