// Stand-in for 2D Toolkit's sprite collections (tk2dSpriteCollectionData, tk2dSpriteDefinition, tk2dSpriteCollection);
// not the library: there is no art, so a sprite name or id the collection lacks gets a blank placeholder quad.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name = string.Empty;
	public Vector3[] positions;
	public Vector3[] normals;
	public Vector4[] tangents;
	public Vector2[] uvs;
	public int[] indices;

	// A 1 by 1 quad on the origin; corners 0 to 3 are bottom left, top left, bottom right, top right.
	internal static tk2dSpriteDefinition Placeholder(string name)
	{
		tk2dSpriteDefinition quad = new tk2dSpriteDefinition();
		quad.name = name;
		quad.positions = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
		quad.uvs = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 0f), new Vector2(1f, 1f) };
		quad.indices = new int[] { 0, 1, 3, 3, 2, 0 };
		quad.normals = new Vector3[0];
		quad.tangents = new Vector4[0];
		return quad;
	}
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		Append(name);
		return spriteDefinitions.Length - 1;
	}

	internal tk2dSpriteDefinition Definition(int id)
	{
		if (id < 0)
		{
			return null;
		}
		while (spriteDefinitions.Length <= id)
		{
			Append(string.Empty);
		}
		if (spriteDefinitions[id] == null)
		{
			spriteDefinitions[id] = tk2dSpriteDefinition.Placeholder(string.Empty);
		}
		return spriteDefinitions[id];
	}

	private void Append(string name)
	{
		Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
		spriteDefinitions[spriteDefinitions.Length - 1] = tk2dSpriteDefinition.Placeholder(name);
	}
}

public class tk2dSpriteCollection : MonoBehaviour
{
}
