/*
 * Converts the ANTLR parse tree into IFormulaNode objects, with one visit method per grammar
 * alternative and recursion through Visit for sub-expressions. Let bindings are resolved while the
 * tree is built. _variableIndex maps each let name to its position, so an identifier naming a let
 * becomes a VariableNode with a stack index. Any other identifier becomes an unindexed
 * VariableNode that is resolved through the context at evaluation. The map is cleared for each
 * formula.
 */
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Bravaza.ProductConfigurator.Formulas;

internal sealed class FormulaAstVisitor : FormulaBaseVisitor<IFormulaNode>
{
  /// <summary>
  /// Maps a let name to its slot in the stack that FormulaNode fills. A name bound twice keeps the
  /// later index.
  /// </summary>
  private readonly Dictionary<string, int> _variableIndex = new Dictionary<string, int>();

  public override IFormulaNode VisitFormula(FormulaParser.FormulaContext context)
  {
    FormulaParser.ExpressionContext expression = context.start;
    _variableIndex.Clear();
    // Without a main expression the result is a null constant, and the lets are not visited.
    if (expression == null)
    {
      return new ConstantNode((string)null);
    }
    List<IFormulaNode> letValues = new List<IFormulaNode>();
    // Each let value is visited before its own name is registered, so it can refer to earlier
    // lets. Example: for lets a then b, a gets index 0, an a inside b's value becomes
    // VariableNode(0, "a"), and b gets index 1.
    for (int i = 0; i < context._identifiers.Count; i++)
    {
      var id = context._identifiers[i].Text;
      var value = Visit(context._values[i]);
      var letNode = new LetNode(i, id, value);
      _variableIndex[id] = i;
      letValues.Add(letNode);
    }
    IFormulaNode valueNode = Visit(expression);
    return new FormulaNode(letValues, valueNode);
  }

  public override IFormulaNode VisitInExpression(FormulaParser.InExpressionContext context)
  {
    var left = Visit(context.left);
    var arguments = context._arguments.Select<FormulaParser.ExpressionContext, IFormulaNode>(Visit).ToList();
    return new InNode(left, arguments);
  }

  public override IFormulaNode VisitBetweenExpression(FormulaParser.BetweenExpressionContext context)
  {
    var left = Visit(context.left);
    var min = Visit(context.rightMin);
    var max = Visit(context.rightMax);
    return new BetweenNode(left, min, max);
  }

  public override IFormulaNode VisitIfExpression(FormulaParser.IfExpressionContext context)
  {
    // Pairs the i-th condition with the i-th value, keeping source order for IfNode's first-match
    // test.
    var caseNodes = context._conditions.Select((x, i) => (condition: Visit(x), value: Visit(context._values[i]))).ToList();
    var defaultNode = Visit(context.defaultValue);
    return new IfNode(caseNodes, defaultNode);
  }

  public override IFormulaNode VisitSwitchExpression(FormulaParser.SwitchExpressionContext context)
  {
    var left = Visit(context.value);
    var caseNodes = context._cases.Select((x, i) => (condition: Visit(x), value: Visit(context._values[i]))).ToList();
    var defaultNode = Visit(context.defaultValue);
    return new SwitchNode(left, caseNodes, defaultNode);
  }

  public override IFormulaNode VisitCallFunctionExpression(FormulaParser.CallFunctionExpressionContext context)
  {
    var functionName = context.identifier.Text;
    var arguments = context._arguments.Select<FormulaParser.ExpressionContext, IFormulaNode>(Visit).ToList();
    return new CallFunctionNode(functionName, arguments);
  }

  public override IFormulaNode VisitGroupExpression(FormulaParser.GroupExpressionContext context)
  {
    return Visit(context.group);
  }

  public override IFormulaNode VisitUnaryExpression(FormulaParser.UnaryExpressionContext context)
  {
    var right = Visit(context.right);
    var operation = context.op.Text;
    return new UnaryOperatorNode(operation, right);
  }

  public override IFormulaNode VisitBinaryExpression(FormulaParser.BinaryExpressionContext context)
  {
    var left = Visit(context.left);
    var right = Visit(context.right);
    var operation = context.op.Text;
    return new BinaryOperatorNode(operation, left, right);
  }

  public override IFormulaNode VisitNullLiteralExpression(FormulaParser.NullLiteralExpressionContext context)
  {
    return new ConstantNode((string)null);
  }

  public override IFormulaNode VisitBooleanExpression(FormulaParser.BooleanExpressionContext context)
  {
    // Only the exact lowercase text "true" yields true; any other boolean token text yields false.
    var value = context.value.Text.Equals("true");
    return new ConstantNode(value);
  }

  public override IFormulaNode VisitNumberLiteralExpression(FormulaParser.NumberLiteralExpressionContext context)
  {
    // The invariant culture makes "1.5" parse the same way whatever the current locale.
    var value = double.Parse(context.value.Text, CultureInfo.InvariantCulture);
    return new ConstantNode(value);
  }

  public override IFormulaNode VisitPathLiteralExpression(FormulaParser.PathLiteralExpressionContext context)
  {
    // A path literal becomes a call to the "value" function. The argument is the token text
    // without its first and last characters, trimmed, so inner text " a.b " gives "a.b".
    var argument = new ConstantNode(context.value.Text[1..^1].Trim());
    return new CallFunctionNode("value", [argument]);
  }

  public override IFormulaNode VisitStringLiteralExpression(FormulaParser.StringLiteralExpressionContext context)
  {
    var value = FormulaVariant.FromQuotedString(context.value.Text);
    return new ConstantNode(value);
  }

  public override IFormulaNode VisitIdentifierLiteralExpression(FormulaParser.IdentifierLiteralExpressionContext context)
  {
    // Let names take precedence. Any other name, including E and PI, gets index -1 and is looked
    // up at evaluation.
    if (_variableIndex.TryGetValue(context.value.Text, out int variableIndex))
    {
      return new VariableNode(variableIndex, context.value.Text);
    }
    return new VariableNode(context.value.Text);
  }
}
