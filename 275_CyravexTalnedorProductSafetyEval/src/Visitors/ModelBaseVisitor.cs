using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Abstract class to separate between <see cref="Area"/> and <see cref="Function"/>.
    /// </summary>
    public abstract class ModelBaseVisitor : GroupBaseVisitor, IModelBaseVisitor {
        /// <summary>
        /// Method, called on <see cref="Root"/>
        /// </summary>
        /// <param name="root">The <see cref="Root"/> generated from the visitor pattern</param>
        public virtual void Visit(Root root) { }

        /// <summary>
        /// Method, called on <see cref="Model.Area"/>
        /// </summary>
        /// <param name="area">The <see cref="Area"/> generated from the visitor pattern</param>
        public virtual void Visit(Area area) { }

        /// <summary>
        /// Not virtual, so derived visitors cannot react to designer states or channels.
        /// </summary>
        public void Visit(DesignerState designerState) { }

        /// <summary>
        /// Method, called on <see cref="Model.Function"/>
        /// </summary>
        /// <param name="function">The <see cref="Function"/> generated from the visitor pattern</param>
        public virtual void Visit(Function function) { }

        /// <summary>
        /// Output functions are visited apart from functions; overriding Visit(Function) does not
        /// cover them.
        /// </summary>
        public virtual void Visit(OutputFunction outputFunction) { }

        public void Visit(Channel channel) {}
    }
}
