// Stands in for 2D Toolkit's tk2dBaseSprite (the base of its sprite renderer): data only. The sprite
// collection is the list spriteNames (index = sprite id); the shown sprite is spriteId / spriteName.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
	public Color color = Color.white;
	int _spriteId;
	string _spriteName;

	public int spriteId
	{
		get { return _spriteId; }
		set {
			_spriteId = value;
			_spriteName = value >= 0 && value < spriteNames.Count ? spriteNames[value] : null;
		}
	}

	public string spriteName
	{
		get { return _spriteName; }
	}

	public void SetSprite (int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	// Keeps the name; the id follows it when the name is in spriteNames.
	public void SetSprite (string newSpriteName)
	{
		int id = spriteNames.IndexOf(newSpriteName);
		if (id >= 0) {
			_spriteId = id;
		}
		_spriteName = newSpriteName;
	}
}
