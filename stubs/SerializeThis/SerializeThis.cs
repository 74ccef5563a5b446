// Stand-in for the SerializeThis attribute of the save-file serializer plug-in; it only marks the fields a profile saves.
using System;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeThis : Attribute
{
}
