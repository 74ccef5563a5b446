/*
 * Supplies attribute names for a Type, plus an AllowAllSimple answer for each Type.
 */
using System;
using System.Collections.Generic;

namespace Serialization
{
  public interface IProvideAttributeList
  {
    IEnumerable<string> GetAttributeList(Type tp);

    bool AllowAllSimple(Type tp);
  }
}
