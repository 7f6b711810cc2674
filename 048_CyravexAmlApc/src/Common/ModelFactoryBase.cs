/*
 * Gives factories fresh identifiers, each a new random GUID in string form.
 */
using System;

namespace Cyravex.Aml.Apc.Common;

public class ModelFactoryBase
{
    protected string GetNewId() => Guid.NewGuid().ToString();
}
