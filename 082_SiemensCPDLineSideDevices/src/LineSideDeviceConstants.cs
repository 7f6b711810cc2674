/*
 * Provides one fixed, shared GUID named for the line-side connection.
 */
using System;

namespace Siemens.CPD.LineSideDevices
{
    public static class LineSideDeviceConstants
    {
        public static readonly Guid LineSideConnectionId = new Guid("75B51A2B-1F87-4F54-8F0D-05DDBBBC8744");
    }
}
