/*
 * Holds the identifying data of one terminal module as a value object: article container id, name,
 * parent name, order number and module type. Properties are set by the constructor and may also be
 * set in an object initializer, but not afterwards. The hash of an instance therefore stays fixed
 * once it is built. Equals and GetHashCode both cover all five members.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation
{
    public class TerminalModuleFor24V : EqualityComparerBase<TerminalModuleFor24V>
    {
        public string ArticleContainerId { get; init; }

        public string Name { get; init; }

        public string ParentName { get; init; }

        public string OrderNumber { get; init; }

        public TerminalModule TerminalModuleType { get; init; }

        public TerminalModuleFor24V(
            string articleContainerId,
            string name,
            string parentName,
            string orderNumber,
            TerminalModule terminalModuleType)
        {
            this.ArticleContainerId = articleContainerId;
            this.Name = name;
            this.ParentName = parentName;
            this.OrderNumber = orderNumber;
            this.TerminalModuleType = terminalModuleType;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // The as cast admits subclasses. A null result means the object is of another type,
            // which makes the two unequal.
            TerminalModuleFor24V item = obj as TerminalModuleFor24V;

            if (item == null)
            {
                return false;
            }

            // string.Equals here is ordinal and case-sensitive, and two null strings count as
            // equal. The same applies to the three string checks that follow.
            if (!string.Equals(this.ArticleContainerId, item.ArticleContainerId))
            {
                return false;
            }

            if (!string.Equals(this.Name, item.Name))
            {
                return false;
            }

            if (!string.Equals(this.ParentName, item.ParentName))
            {
                return false;
            }

            if (!string.Equals(this.OrderNumber, item.OrderNumber))
            {
                return false;
            }

            if (this.TerminalModuleType != item.TerminalModuleType)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            int hashCode = System.HashCode.Combine(this.ArticleContainerId, this.Name, this.ParentName, this.OrderNumber, this.TerminalModuleType);
            return hashCode;
        }
    }
}
