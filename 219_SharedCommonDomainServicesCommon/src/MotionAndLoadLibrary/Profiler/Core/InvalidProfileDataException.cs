/*
 * Exception for invalid profile data; derives from the library's own exception base, is marked
 * serializable, and can carry the offending movement.
 */
using System;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core
{
    [Serializable]
    class InvalidProfileDataException : CustomException
    {
        public InvalidProfileDataException(){}

        public InvalidProfileDataException(string message):base(message){}

        public Movement InvalidMovement { get; set; }
    }
}
