/*
 * Converts a target to an object array and back into an instance; the Ex variant adds a
 * CanSerialize check on type and instance.
 */
using System;

namespace Serialization
{
  //интерфейс для самостоятельной сериализации элемента
  public interface ISerializeObject
  {

    object[] Serialize(object target);

    object Deserialize(object[] data, object instance);
  }

  public interface ISerializeObjectEx : ISerializeObject
  {
    bool CanSerialize(Type targetType, object instance);
  }
}
