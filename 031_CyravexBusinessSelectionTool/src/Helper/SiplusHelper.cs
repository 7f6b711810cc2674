/*
 * Tells whether an mlfb belongs to the "Siplus" group through IGroupService. A missing service or
 * an empty mlfb throws ArgumentNullException instead of returning false.
 */
using System;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static partial class SiplusHelper
    {
        public static bool IsSiplus(IGroupService groupService, string mlfb)
        {
            if(null == groupService)
            {
                throw new ArgumentNullException("groupService");
            }

            if(string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return groupService.IsMemberOfGroup(mlfb, "Siplus");
        }
    }
}
