// Stand-in for the SpriteManager sprite renderer, not the renderer: it keeps each sprite's place on
// the sheet, draw layer, visibility, colour and client object, and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
	public GameObject client;
	public Vector2 lowerLeftUV;
	public int drawLayer;
	public bool hidden;
	public Color color = new Color(1, 1, 1, 1);

	public void SetColor(Color c) { color = c; }
}

public class SpriteManager : MonoBehaviour
{
	public float sheetWidth = 2048;
	public float sheetHeight = 2048;
	public List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client, float width, float height, int left, int bottom, int pixelWidth, int pixelHeight, bool billboarded)
	{
		Sprite sprite = new Sprite();
		sprite.client = client;
		sprite.lowerLeftUV = PixelCoordToUVCoord(left, bottom);
		sprites.Add(sprite);
		return sprite;
	}

	public void RemoveSprite(Sprite sprite) { sprites.Remove(sprite); }

	/// <summary>
	/// Orders the sprites by draw layer, lowest drawn first.
	/// </summary>
	public void SortDrawingOrder() { sprites.Sort((a, b) => a.drawLayer.CompareTo(b.drawLayer)); }

	public Vector2 PixelCoordToUVCoord(int x, int y) { return new Vector2(x / sheetWidth, y / sheetHeight); }
}
