using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace Minigames.Packing.Scripts
{
	public class ItemsSpawnController : MonoBehaviour
	{
		/// <summary>
		/// Array of all atlases with items.
		/// </summary>
		[SerializeField] private SpriteAtlas[] _itemsAtlases;
		
		/// <summary>
		/// Prefab for items.
		/// </summary>
		[SerializeField] private GameObject _itemPrefabTemplate;
		
		/// <summary>
		/// Current suitcase collider.
		/// Link to this item gives opportunity to get it into ObjectCollisionController script.
		/// </summary>
		[SerializeField] private BoxCollider2D suitcaseCollider;
		
		/// <summary>
		/// Selects random atlas from all provided and instantiates items with their sprites in this atlas.
		/// </summary>
		private void Start()
		{
			// The integer Random.Range excludes the upper bound, so any index from 0 to Length-1
			// can be chosen; an empty array throws here.
			SpriteAtlas currentAtlas = _itemsAtlases[Random.Range(0, _itemsAtlases.Length)];
			
			// The buffer is sized to spriteCount so that every sprite in the atlas produces one
			// item.
			Sprite[] sprites = new Sprite[currentAtlas.spriteCount];
			currentAtlas.GetSprites(sprites);

			foreach (Sprite sprite in sprites)
			{
				GameObject newObject = Instantiate(_itemPrefabTemplate);
				newObject.GetComponent<SpriteRenderer>().sprite = sprite;
				
				// Items are created at runtime, so the suitcase collider is passed in here rather
				// than set on the prefab.
				newObject.GetComponent<ObjectCollisionController>().suitcaseCollider = suitcaseCollider;
				
				PolygonCollider2D poly = newObject.GetComponent<PolygonCollider2D>();
				var newPoints = new List<Vector2>();
				// Use the sprite's first physics shape so the item's collider follows its drawn
				// outline.
				sprite.GetPhysicsShape(0, newPoints);
				poly.SetPath(0, newPoints);
			}
		}
	}

}
