/*
 * Contract for turning a Unity Component into bytes and writing bytes back into a given instance.
 */
using UnityEngine;

public interface IComponentSerializer
{
  byte[] Serialize(Component component);

  void Deserialize(byte[] data, Component instance);
}
