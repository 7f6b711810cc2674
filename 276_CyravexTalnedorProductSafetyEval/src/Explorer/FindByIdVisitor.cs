/*
 * Finds the node in the explorer's model tree that has the same Id as a given area, function,
 * group or two-channel group. Each static Find method builds a fresh visitor holding only the
 * argument's Id, lets the explorer root accept it and reads back the property of the matching
 * type, so the result is the instance the tree holds, not necessarily the argument. The visit does
 * not stop at a match: if several nodes of that type share the Id, the last one visited wins, and
 * if none does, the property keeps its default.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    internal class FindByIdVisitor : ModelBaseVisitor
    {
        private readonly Guid _id;

        /// <summary>
        /// Private, so a visitor is only built by the static Find methods, one per search.
        /// </summary>
        private FindByIdVisitor(Guid id)
        {
            _id = id;
        }

        private Area Area { get; set; }
        private Function Function { get; set; }
        private Group Group { get; set; }
        
        private TwoChannelGroup TwoChannelGroup { get; set; }

        public static Area FindArea(ISafetyEvaluationExplorer explorer, Area area)
        {
            FindByIdVisitor visitor = new(area.Id);
            explorer.Root.Accept(visitor);
            return visitor.Area;
        }

        public static Function FindFunction(ISafetyEvaluationExplorer explorer, Function function)
        {
            FindByIdVisitor visitor = new(function.Id);
            explorer.Root.Accept(visitor);
            return visitor.Function;
        }

        public static Group FindGroup(ISafetyEvaluationExplorer explorer, Group group)
        {
            FindByIdVisitor visitor = new(group.Id);
            explorer.Root.Accept(visitor);
            return visitor.Group;
        }

        public static TwoChannelGroup FindTwoChannelGroup(ISafetyEvaluationExplorer explorer, TwoChannelGroup twoChannelGroup)
        {
            FindByIdVisitor visitor = new(twoChannelGroup.Id);
            explorer.Root.Accept(visitor);
            return visitor.TwoChannelGroup;
        }

        public override void Visit(Area area)
        {
            if (area.Id == _id)
            {
                Area = area;
            }
        }

        public override void Visit(Function function)
        {
            if (function.Id == _id)
            {
                Function = function;
            }
        }

        public override void Visit(Group group)
        {
            if (group.Id == _id)
            {
                Group = group;
            }
        }

        public override void Visit(TwoChannelGroup twoChannelGroup)
        {
            if (twoChannelGroup.Id == _id)
            {
                TwoChannelGroup = twoChannelGroup;
            }
        }
    }
}
