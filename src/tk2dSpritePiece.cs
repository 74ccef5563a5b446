/*
 * Renders one cell of a sprite cut into a grid by building its own Mesh. The mesh geometry comes
 * from the sprite definition, but its UVs cover only one cell of the sprite's texture rectangle.
 * AddComponent sets the sprite, then the piece count and ID, and then calls Build, which reads
 * those values. UpdateColors later rewrites only the vertex colors of the mesh that Build created.
 */
using UnityEngine;

/// <summary>
/// Sprite piece - renders one cell of a sprite split into a square grid of pieces.
/// </summary>
public class tk2dSpritePiece :  tk2dSprite {
	// Vertices
	Mesh mesh = null;
	Vector3[] meshVertices;
	Vector3[] meshNormals;
	Vector4[] meshTangents;
	Color32[] meshColors;

	/// <summary>
	/// These defaults are used if Build runs before SetPieces.
	/// </summary>
	int _numberOfPieces = 9;
	int _pieceID = 1;
	
	/// <summary>
	/// Builder - must be called after creating component
	/// </summary>
	public override void Build() {
		int pieces = MathHelper.NumberOfSides(_numberOfPieces);
		// The same divisor sets the cell's UV size below, so if pieces is 3 the rendered quad is
		// one third of the sprite's scale.
		scale *= 1f/pieces;

		// cache data members locally
		tk2dSpriteDefinition currentSprite = collectionInst.spriteDefinitions[spriteId];

		// arrays
		meshVertices = new Vector3[currentSprite.positions.Length];
		meshColors = new Color32[currentSprite.positions.Length];
		// Normals and tangents start as empty arrays and are sized only when the definition
		// supplies them.
		meshNormals = new Vector3[0];
		meshTangents = new Vector4[0];
		
		if (currentSprite.normals != null && currentSprite.normals.Length > 0)
			meshNormals = new Vector3[currentSprite.normals.Length];
		if (currentSprite.tangents != null && currentSprite.tangents.Length > 0)
			meshTangents = new Vector4[currentSprite.tangents.Length];
		
		// The base class fills the arrays allocated above, so their lengths must match the
		// definition.
		SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);
		
		// The mesh is created once and reused. Later Builds clear it and refill it, and DontSave
		// keeps it out of saved scenes.
		if (mesh == null)
		{
			mesh = new Mesh();
			mesh.hideFlags = HideFlags.DontSave;
			GetComponent<MeshFilter>().mesh = mesh;
		}
		
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.colors32 = meshColors;
		
		Vector2 tileStart = currentSprite.uvs[0]; //this sprite UV bottom left.
		// The full UV span from corner 0 to corner 3 is divided by pieces to get one cell. For
		// example, a span of 0.3 with 3 pieces gives a cell 0.1 wide.
		float tileWidth = (currentSprite.uvs[3].x - currentSprite.uvs[0].x)/pieces;
		float tileHeight = (currentSprite.uvs[3].y - currentSprite.uvs[0].y)/pieces;
		
		Point pieceLocation = MathHelper.PieceLocation(_numberOfPieces, _pieceID);
		
		// Only the first four entries are written, matching a four-corner quad. Any further
		// entries stay zero.
		Vector2[] pieceUVs = new Vector2[currentSprite.uvs.Length];
		
		// Corners are set in the order (x,y), (x,y+1), (x+1,y), (x+1,y+1). With pieceLocation
		// (1,2) and a 0.1 cell, corner 0 is tileStart plus (0.1, 0.2).
		pieceUVs[0] = tileStart + new Vector2(tileWidth*pieceLocation.x, tileHeight*pieceLocation.y);
		pieceUVs[1] = tileStart + new Vector2(tileWidth*pieceLocation.x, tileHeight*(pieceLocation.y  + 1));
		pieceUVs[2] = tileStart + new Vector2(tileWidth*(pieceLocation.x + 1), tileHeight*pieceLocation.y);
		pieceUVs[3] = tileStart + new Vector2(tileWidth*(pieceLocation.x + 1), tileHeight*(pieceLocation.y + 1));
		
		mesh.uv = pieceUVs;
		
		mesh.triangles = currentSprite.indices;
		
		mesh.bounds = AdjustedMeshBounds( GetBounds(), renderLayer );
		
		UpdateMaterial();
		
		CreateCollider();
	}


	protected override void UpdateColors() {
		UpdateColorsAltImpl();
	}

	protected void UpdateColorsAltImpl() {
		// Returns early until Build has created the mesh and its color array.
		if (mesh == null || meshColors == null || meshColors.Length == 0) return;

		SetColors(meshColors);
		mesh.colors32 = meshColors;
	}

	/// <summary>
	/// Creates a piece from the given sprite in the sprite collection.
	/// </summary>
	public static tk2dSpritePiece AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId, int numberOfPieces, int pieceID)
	{
		tk2dSpritePiece piece = go.AddComponent<tk2dSpritePiece>();
		
		piece._spriteId = -1;
		piece.SetSprite(spriteCollection, spriteId);
		// This must come before Build, because Build reads both values.
		piece.SetPieces(numberOfPieces, pieceID);
		piece.Build();
		
		return piece;
	}
	
	public void SetPieces(int numberOfPieces, int pieceID)
	{
		_numberOfPieces = numberOfPieces;
		_pieceID = pieceID;
	}
}
