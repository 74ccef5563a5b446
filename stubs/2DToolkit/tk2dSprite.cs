// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite); not the library: a sprite builds its mesh from its
// collection's definition, scaled and flipped, in its colour. A sprite given no collection makes one of its own.
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	protected tk2dSpriteCollectionData collectionInst;
	protected int _spriteId;
	protected int renderLayer;

	[SerializeField] private Color _color = Color.white;
	[SerializeField] private Vector3 _scale = Vector3.one;
	[SerializeField] private bool _flipX;
	[SerializeField] private int _sortingOrder;
	private Mesh _mesh;

	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collectionInst == null)
			{
				collectionInst = GetComponent<tk2dSpriteCollectionData>();
				if (collectionInst == null)
				{
					collectionInst = gameObject.AddComponent<tk2dSpriteCollectionData>();
				}
			}
			return collectionInst;
		}
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection.Definition(_spriteId); }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set
		{
			if (_spriteId != value)
			{
				_spriteId = value;
				Refresh();
			}
		}
	}

	public Color color
	{
		get { return _color; }
		set
		{
			_color = value;
			UpdateColors();
		}
	}

	public Vector3 scale
	{
		get { return _scale; }
		set
		{
			_scale = value;
			Refresh();
		}
	}

	public bool FlipX
	{
		get { return _flipX; }
		set
		{
			_flipX = value;
			Refresh();
		}
	}

	public int SortingOrder
	{
		get { return _sortingOrder; }
		set
		{
			_sortingOrder = value;
			UpdateMaterial();
		}
	}

	public void SetSprite(string spriteName)
	{
		spriteId = Collection.GetSpriteIdByName(spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		bool changed = newCollection != collectionInst || newSpriteId != _spriteId;
		collectionInst = newCollection;
		_spriteId = newSpriteId;
		if (changed)
		{
			Refresh();
		}
	}

	public virtual void Build()
	{
		BuildMesh();
	}

	private void BuildMesh()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		tk2dSpriteDefinition sprite = CurrentSprite;
		if (filter == null || sprite == null)
		{
			return;
		}
		Vector3[] vertices = new Vector3[sprite.positions.Length];
		Vector3[] normals = new Vector3[sprite.normals == null ? 0 : sprite.normals.Length];
		Vector4[] tangents = new Vector4[sprite.tangents == null ? 0 : sprite.tangents.Length];
		Color32[] colors = new Color32[vertices.Length];
		SetPositions(vertices, normals, tangents);
		SetColors(colors);
		// Always a new mesh: a copy made by Instantiate must not draw into its original's mesh.
		_mesh = new Mesh();
		_mesh.hideFlags = HideFlags.DontSave;
		_mesh.vertices = vertices;
		_mesh.normals = normals;
		_mesh.tangents = tangents;
		_mesh.colors32 = colors;
		_mesh.uv = sprite.uvs;
		_mesh.triangles = sprite.indices;
		_mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
		filter.mesh = _mesh;
		UpdateMaterial();
		CreateCollider();
	}

	// Local bounds of the current sprite with scale and flip applied.
	public Bounds GetBounds()
	{
		Vector3[] positions = CurrentSprite.positions;
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		for (int i = 0; i < positions.Length; i++)
		{
			if (i == 0)
			{
				bounds = new Bounds(Transformed(positions[0]), Vector3.zero);
			}
			bounds.Encapsulate(Transformed(positions[i]));
		}
		return bounds;
	}

	// A copy made by Instantiate builds its own mesh at once.
	protected void Awake()
	{
		if (collectionInst != null)
		{
			Refresh();
		}
	}

	protected static Bounds AdjustedMeshBounds(Bounds bounds, int renderLayer)
	{
		Vector3 center = bounds.center;
		center.z -= 0.01f * renderLayer;
		return new Bounds(center, bounds.size);
	}

	protected void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
	{
		tk2dSpriteDefinition sprite = CurrentSprite;
		for (int i = 0; i < positions.Length && i < sprite.positions.Length; i++)
		{
			positions[i] = Transformed(sprite.positions[i]);
		}
		for (int i = 0; i < normals.Length; i++)
		{
			normals[i] = sprite.normals[i];
		}
		for (int i = 0; i < tangents.Length; i++)
		{
			tangents[i] = sprite.tangents[i];
		}
	}

	protected void SetColors(Color32[] colors)
	{
		Color32 c = _color;
		for (int i = 0; i < colors.Length; i++)
		{
			colors[i] = c;
		}
	}

	protected virtual void UpdateColors()
	{
		if (_mesh != null)
		{
			Color32[] colors = new Color32[_mesh.vertices.Length];
			SetColors(colors);
			_mesh.colors32 = colors;
		}
	}

	// There are no materials in the stand-in; what the renderer keeps is the sorting order.
	protected void UpdateMaterial()
	{
		Renderer target = GetComponent<Renderer>();
		if (target != null)
		{
			target.sortingOrder = _sortingOrder;
		}
	}

	// Placeholder definitions carry no collider shape, so there is no collider to make.
	protected void CreateCollider()
	{
	}

	private Vector3 Transformed(Vector3 p)
	{
		return new Vector3(p.x * _scale.x * (_flipX ? -1f : 1f), p.y * _scale.y, p.z * _scale.z);
	}

	// Rebuilds the mesh, unless a subclass (tk2dSpritePiece) has put a mesh of its own on the filter.
	private void Refresh()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null && filter.mesh == _mesh)
		{
			BuildMesh();
		}
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
