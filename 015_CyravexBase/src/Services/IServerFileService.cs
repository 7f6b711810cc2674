/*
 * Declares file operations over ServerFile values: listing, opening, saving, deleting, locking and
 * unlocking files, plus sharing setup through ServerSharingInfo.
 */
using System.Collections.Generic;
using Cyravex.Base.ValueObjects;

namespace Cyravex.Base.Services
{
    public interface IServerFileService
    {
        /// <summary>
        /// A params array lets a call pass no files at all, so implementations can receive an empty
        /// array here and in the other params members.
        /// </summary>
        bool CanSave(params ServerFile[] files);
        void CloseSolution();
        IEnumerable<ServerFile> Delete(params ServerFile[] files);
        IEnumerable<ServerFile> GetFiles();
        bool LockProjects(params ServerFile[] files);
        ServerFile Open(ServerFile file);
        IEnumerable<ServerFile> Save(params ServerFile[] files);
        ServerSharingInfo SharingActivate(ServerFile file, bool isCollaborativeWorking);
        ServerFile SharingApplyAndReceive(ServerSharingInfo sharingInfo);
        bool SharingDeactivate(ServerFile file);
        ServerSharingInfo SharingGetExistingInformation(ServerFile file);
        bool SharingModify(ServerSharingInfo currentSharingInfo);
        string SignalRGetLockingUser(string projectId);
        bool UnlockFile(params ServerFile[] files);
    }
}
