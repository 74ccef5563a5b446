/*
 * Exposes a Unity YieldInstruction through a read-only Instruction property.
 */
using UnityEngine;


public interface IYieldInstruction
{
	YieldInstruction Instruction { get; }
}
