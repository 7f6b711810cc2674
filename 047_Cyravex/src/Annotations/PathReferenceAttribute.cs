// PathReferenceAttribute: marks a parameter or member whose string is a path; the base of 269's ASP.NET MVC view,
// partial-view and area annotations (nothing reads it at run time).
using System;

namespace Cyravex.Annotations
{
    public class PathReferenceAttribute : Attribute
    {
    }
}
