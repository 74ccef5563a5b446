// Stand-in for Unity's script attributes (UnityEngine); the engine stand-in reads SerializeField and RequireComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>
	/// No effect here; Unity runs such scripts in edit mode.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) : this(requiredComponent, null, null)
		{
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent, requiredComponent2, null)
		{
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			Types = new Type[] { requiredComponent, requiredComponent2, requiredComponent3 };
		}

		public Type[] Types { get; private set; }
	}
}
