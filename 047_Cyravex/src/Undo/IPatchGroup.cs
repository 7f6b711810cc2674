using System;

namespace Cyravex.Undo
{
    /// <summary>
    /// Defines a general interface for a patchgroup, which is a type of an action to be applied to an instance on different manner (e.g. redo or undo).
    /// </summary>
    public interface IPatchGroup : IDisposable
    {
        /// <summary>
        /// Calls the patchaction, but doesn't output anythign
        /// </summary>
        void CallPatchActions();


        /// <summary>
        /// Calls the inverse of a patch action used for the version performance. Its basically just like replaying the patches in a redo like manner.
        /// </summary>
        void CallPatchInverseActions();
    }
}
