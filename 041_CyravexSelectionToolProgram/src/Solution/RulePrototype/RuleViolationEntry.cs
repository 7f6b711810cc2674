/*
 * Holds one rule violation: the rule name, a severity, the object it concerns, that object's
 * parent and a count of involved objects. All values are set once in the constructor and then only
 * read. Equality and hashing use all five properties, so two separately built entries with the
 * same data count as equal and can be matched in sets or dictionaries.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype
{
    public class RuleViolationEntry
    {
        public RuleViolationEntry(string ruleName, MessageType ruleType, string objectId, string parentId, int involvedObjectCount)
        {
            RuleName = ruleName;
            RuleType = ruleType;
            ObjectId = objectId;
            ParentId = parentId;
            InvolvedObjectCount = involvedObjectCount;
        }

        /// <summary>
        /// The text severity is turned into a MessageType before the main constructor runs; text
        /// that matches no case, including null or "error" in lower case, becomes Info.
        /// </summary>
        public RuleViolationEntry(string ruleName, string ruleType, string objectId, string parentId, int involvedObjectCount) :
            this(ruleName, ConvertToMessageType(ruleType), objectId, parentId, involvedObjectCount)
        {
        }

        private static MessageType ConvertToMessageType(string ruleType)
        {
            switch (ruleType)
            {
                default:
                    return MessageType.Info;
                case "Error":
                    return MessageType.Error;
                case "Warning":
                    return MessageType.Warning;
                case "Info":
                    return MessageType.Info;
            }
        }

        public int InvolvedObjectCount { get; }
        public string ObjectId { get; }
        public string ParentId { get; }
        public string RuleName { get; }
        public MessageType RuleType { get; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // The exact-type check above makes this cast safe; it also means a subclass instance
            // never equals a base instance.
            return Equals((RuleViolationEntry) obj);
        }

        protected bool Equals(RuleViolationEntry other)
        {
            // The static string.Equals compares strings ordinally and treats two nulls as equal.
            return InvolvedObjectCount == other.InvolvedObjectCount && string.Equals(ObjectId, other.ObjectId) &&
                   string.Equals(ParentId, other.ParentId) && string.Equals(RuleName, other.RuleName) &&
                   Equals(RuleType, other.RuleType);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing; a null
            // string adds 0, matching how Equals treats nulls.
            unchecked
            {
                int hashCode = InvolvedObjectCount;
                hashCode = (hashCode * 397) ^ (ObjectId != null ? ObjectId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ParentId != null ? ParentId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (RuleName != null ? RuleName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ RuleType.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(RuleViolationEntry left, RuleViolationEntry right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is, before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(RuleViolationEntry left, RuleViolationEntry right)
        {
            return !Equals(left, right);
        }
    }
}
