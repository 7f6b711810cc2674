/*
 * Abstract configurator page: text properties and a Guid, plus GetComponents, which returns the
 * options for the given model.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public abstract class Page
{
   public abstract string Description { get; }
   public abstract string Header { get; }
   public abstract Guid Id { get; }
   public abstract string Title { get; }

   public abstract IEnumerable<Option> GetComponents(BraumatModel model);
}
