/*
 * Draws a minimap by scrolling and rotating a map texture to follow the hero car, and shows other
 * racers as markers placed relative to the hero. Setup derives a world-to-texture mapping from the
 * RaceResource offsets and creates one marker per non-hero racer; Update then turns the map
 * against the hero's yaw, scrolls the texture offset to the hero's position, and shows each
 * opponent marker only while it lies within range. Setup must run before Update, which reads
 * raceMgr, the material and the marker array.
 */
using System;
using UnityEngine;

public class MiniMap : MonoBehaviour
{
	public GameObject aiObject;

	private Texture mapTexture;

	private Transform mapTransform;

	private float spaceWidth;

	/// <summary>
	/// Texture-pixel coordinates of the world origin, including half a window (spaceWidth) of
	/// margin.
	/// </summary>
	private float orgX;

	private float orgY;

	/// <summary>
	/// Texture pixels per world unit.
	/// </summary>
	private float scaleFactor;

	private Vector2 scale;

	private Vector2 offset;

	private Material material;

	private RaceManager raceMgr;

	/// <summary>
	/// Hero rotation from the previous frame; the map turns by the yaw change each frame.
	/// </summary>
	private Vector3 preAngels = default(Vector3);

	private const float AIPOSITION_LOCALSCALE = 0.1f;

	private const float aiRadius = 25f;

	private Transform[] aiTransforms;

	private float aiScale;

	public void Setup(RaceResource res, RaceManager rm)
	{
		this.raceMgr = rm;
		this.spaceWidth = res.spaceWidth;
		this.mapTexture = res.mapTexture;
		if(mapTransform == null)
		mapTransform = transform.GetChild(0);
		material = mapTransform.renderer.sharedMaterial;
		if (this.mapTexture)
		{
			material.mainTexture = this.mapTexture;
			// Tiling shows a window spaceWidth pixels wide; 256 of a 1024-wide texture gives 0.25.
			this.scale = new Vector2(this.spaceWidth / mapTexture.width, this.spaceWidth / mapTexture.height);
			material.mainTextureScale = this.scale;
			// Pixels left for the track after the window margin, over the world extent; (1024 -
			// 256) / (300 + 500) gives 0.96 pixels per unit.
			this.scaleFactor = (mapTexture.width - this.spaceWidth) / (res.leftOffset + res.rightOffset);
			this.orgX = this.spaceWidth / 2f + res.leftOffset * this.scaleFactor;
			this.orgY = this.spaceWidth / 2f + res.topOffset * this.scaleFactor;
		}
		int playerCount = RaceManager.GetPlayerCount();
		// Sized for every player; the hero's slot stays null and every loop skips it by comparing
		// against heroPosition.
		this.aiTransforms = new Transform[playerCount];
		for (int i = 0; i < playerCount; i++)
		{
			if (i != RaceManager.heroPosition)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.aiObject) as GameObject;
				gameObject.transform.parent = mapTransform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localEulerAngles = Vector3.zero;
				gameObject.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
				this.aiTransforms[i] = gameObject.transform;
			}
		}
		// Converts world distance into marker local units under mapTransform.
		this.aiScale = this.scaleFactor / (this.spaceWidth * 0.1f);
	}

	private void OnDestroy()
	{
		mapTransform.renderer.sharedMaterial.mainTexture = null;
		this.mapTexture = null;
	}

	/// <summary>
	/// Logs the pixel and texture-offset mapping that Update applies, for a 2D point whose y plays
	/// the role of world z; it returns nothing.
	/// </summary>
	private void TranslatePosition(Vector2 pos)
	{
		float num = this.orgX + pos.x * this.scaleFactor;
		float num2 = this.orgY - pos.y * this.scaleFactor;
		Debug.Log("translate pos:" + pos + "=>" + num + "," + num2);
		num = (this.orgX + pos.x * this.scaleFactor - this.spaceWidth / 2f) / (float)this.mapTexture.width;
		num2 = 1f - (this.orgY - pos.y * this.scaleFactor + this.spaceWidth / 2f) / (float)this.mapTexture.height;
		Debug.Log("translate pos2:" + pos + "=>" + num + "," + num2);
	}

	private void Update()
	{
		Vector3 eulerAngles = this.raceMgr.racer.carTransform.eulerAngles;
		// Rotating by the yaw difference, opposite to the car, keeps the map's turn matched to the
		// car's heading.
		mapTransform.Rotate(0f, this.preAngels.y - eulerAngles.y, 0f);
		this.preAngels = eulerAngles;
		Vector3 position = this.raceMgr.racer.carTransform.position;
		// Without a map texture there is nothing to scroll.
		if (this.mapTexture)
		{
			// The window's left edge sits half a window left of the hero's pixel x; y is flipped
			// because texture v runs bottom-up while orgY - z * scale runs top-down.
			this.offset.x = (this.orgX + position.x * this.scaleFactor - this.spaceWidth / 2f) / (float)this.mapTexture.width;
			this.offset.y = 1f - (this.orgY - position.z * this.scaleFactor + this.spaceWidth / 2f) / (float)this.mapTexture.height;
			this.material.mainTextureOffset = this.offset;
		}
		if (this.raceMgr.Status != RaceStatus.Stoped)
		{
			int playerCount = RaceManager.GetPlayerCount();
			for (int i = 0; i < playerCount; i++)
			{
				if (i != RaceManager.heroPosition)
				{
					Vector3 position2 = this.raceMgr.cars[i].carTransform.position;
					// Offset is hero minus opponent, scaled; with aiScale 0.5 an opponent 6 units
					// away lands 3 out, squared 9, inside the limit of 25.
					position2.x = (position.x - position2.x) * this.aiScale;
					position2.z = (position.z - position2.z) * this.aiScale;
					position2.y = 0.1f;
					if (position2.sqrMagnitude < 25f)
					{
						this.aiTransforms[i].gameObject.active = true;
						this.aiTransforms[i].localPosition = position2;
					}
					else
					{
						this.aiTransforms[i].gameObject.active = false;
					}
				}
			}
		}
		else
		{
			// Once the race stops, all opponent markers are hidden.
			int playerCount2 = RaceManager.GetPlayerCount();
			for (int j = 0; j < playerCount2; j++)
			{
				if (j != RaceManager.heroPosition)
				{
					this.aiTransforms[j].gameObject.active = false;
				}
			}
		}
	}
}
