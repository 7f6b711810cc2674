/*
 * Represents an identifier with optional nested identifiers, forming a tree, and optionally the
 * Article it came from.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

public class IdentifierComposite
{
    private IEnumerable<IdentifierComposite> _subIds = new List<IdentifierComposite>();

    internal IdentifierComposite()
    {
    }

    public IdentifierComposite(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentNullException(nameof(id));
        }

        Id = id;
    }

    /// <summary>
    /// Uses the article's Mlfb as Id, so an empty Mlfb throws ArgumentNullException.
    /// </summary>
    public IdentifierComposite(Article article) : this(article.Mlfb)
    {
        Article = article;
    }

    public Article? Article { get; set; }

    public string? Id { get; set; }

    public IEnumerable<IdentifierComposite> SubIds
    {
        get { return _subIds; }
        set
        {
            // Assigning null stores an empty list, so SubIds is never null.
            _subIds = value ?? new List<IdentifierComposite>();
        }
    }
}
