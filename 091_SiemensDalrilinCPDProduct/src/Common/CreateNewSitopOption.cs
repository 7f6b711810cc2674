/*
 * Holds an ISitopOption that pairs a name, a device and an article with a selection flag, all
 * settable after construction; its text form is the name, and equality ignores every field.
 */
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Plugin;
using System;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public sealed class CreateNewSitopOption : ISitopOption, IEquatable<CreateNewSitopOption>
    {
        public string Name { get; set; }
        public IReadOnlyDevice Device { get; set; }
        public IReadOnlyArticle Article { get; set; }
        public bool IsSelected { get; set; }

        public CreateNewSitopOption(string name, IReadOnlyDevice device, IReadOnlyArticle article, bool isSelected)
        {
            Name = name;
            Device = device;
            Article = article;
            IsSelected = isSelected;
        }

        public override string ToString()
        {
            // A null Name makes this return null.
            return Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CreateNewSitopOption);
        }

        public bool Equals(CreateNewSitopOption other)
        {
            // Any non-null instance equals any other, whatever its fields; an obj of another type
            // arrives here as null and compares unequal.
            return other != null;
        }

        public override int GetHashCode()
        {
            // The constant hash agrees with Equals, under which all instances are equal.
            return 1;
        }
    }
}
