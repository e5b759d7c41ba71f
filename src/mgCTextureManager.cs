// Plain stand-in for the original engine's texture manager: it keeps which texture blocks are in use and the textures asked for by name, as blank placeholders; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Textures by block number: a model's textures go to the block it is built in. The name suffix
/// (TextureNameCat) is added to the names of textures built while it is set.
/// </summary>
public class mgCTextureManager
{
	Dictionary<int, List<string>> blocks = new Dictionary<int, List<string>>();
	Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	string nameCat;

	/// <summary>Frees a block and its textures.</summary>
	public void DeleteBlock(int block)
	{
		List<string> names;
		if (blocks.TryGetValue(block, out names)) {
			foreach (string n in names) {
				textures.Remove(n);
			}
			blocks.Remove(block);
		}
	}

	/// <summary>The texture of that name in a block (textures are art: a blank one is made when first asked for).</summary>
	public Texture2D GetTexture(string name, int block)
	{
		string key = name + (nameCat ?? string.Empty);
		Texture2D tex;
		if (!textures.TryGetValue(key, out tex)) {
			tex = new Texture2D(2, 2);
			tex.name = key;
			textures[key] = tex;
			List<string> names;
			if (!blocks.TryGetValue(block, out names)) {
				names = new List<string>();
				blocks[block] = names;
			}
			names.Add(key);
		}
		return tex;
	}

	public bool IsBlockUsed(int block)
	{
		return blocks.ContainsKey(block);
	}

	/// <summary>Sets (or with null clears) the suffix added to the names of textures built next.</summary>
	public void TextureNameCat(string name = null)
	{
		nameCat = name;
	}
}
