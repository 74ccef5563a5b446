// Stand-in for Unity's 2D physics (UnityEngine): bodies fall under gravity and take forces; no collision detection.
namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
	}

	public class Rigidbody2D : Component
	{
		private Vector2 _force;
		private float _torque;

		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		/// <summary>
		/// Velocity is private here and can't be read or set, unlike Unity, where it is a public
		/// property.
		/// </summary>
		private Vector2 velocity;
		private float angularVelocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
			{
				velocity += force / mass;
			}
			else
			{
				_force += force;
			}
		}

		// The body's inertia is taken as its mass.
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
			{
				angularVelocity += torque / mass * Mathf.Rad2Deg;
			}
			else
			{
				_torque += torque;
			}
		}

		internal void Simulate(float dt)
		{
			velocity += (_force / mass + new Vector2(0f, -9.81f * gravityScale)) * dt;
			angularVelocity += _torque / mass * Mathf.Rad2Deg * dt;
			_force = Vector2.zero;
			_torque = 0f;
			Transform t = transform;
			t.position += (Vector3)(velocity * dt);
			Vector3 e = t.localEulerAngles;
			e.z += angularVelocity * dt;
			t.localEulerAngles = e;
		}
	}
}
