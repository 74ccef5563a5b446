/*
 * Factory contract that returns an object for a requested item Type.
 */
using System;

namespace Serialization
{
  public interface ICreateObject
  {

    object Create(Type itemType);
  }
}
