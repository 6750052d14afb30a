/*
 * Holds one wearable item as a read-only asset: an id for lookups, a thumbnail for menu buttons
 * and the sprite drawn on the layer.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Character Graphic Item")]
public class CharacterGraphicItemAsset : ScriptableObject
{
    [SerializeField] private string id;
    [SerializeField] private Sprite thumbnail;
    [SerializeField] private Sprite sprite1;

    public string ID { get { return id; } }
    public Sprite Thumbnail { get { return thumbnail; } }
    public Sprite Sprite1 { get { return sprite1; } }
}
