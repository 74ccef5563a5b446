// Stand-in for Unity's rendering components (UnityEngine); they keep what is set and draw nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		/// <summary>
		/// Returns the mesh exactly as set; Unity's getter first gives the filter its own copy.
		/// </summary>
		public Mesh mesh { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			colors32 = new Color32[0];
			uv = new Vector2[0];
			triangles = new int[0];
			bounds = new Bounds();
		}
	}
}
