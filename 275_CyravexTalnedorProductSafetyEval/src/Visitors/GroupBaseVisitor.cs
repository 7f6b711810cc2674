using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Abstract class to separate between <see cref="Group"/> and <see cref="TwoChannelGroup"/>.
    /// </summary>
    public abstract class GroupBaseVisitor : IGroupBaseVisitor {
        /// <summary>
        /// Method, called on <see cref="Group"/>
        /// </summary>
        /// <param name="group">The <see cref="Group"/> generated from the visitor pattern</param>
        public virtual void Visit(Group group) { }

        /// <summary>
        /// Method, called on <see cref="TwoChannelGroup"/>
        /// </summary>
        /// <param name="twoChannelGroup">The <see cref="TwoChannelGroup"/> generated from the visitor pattern</param>
        public virtual void Visit(TwoChannelGroup twoChannelGroup) { }
    }
}
