/*
 * Groups the selectable items for one layer with the default item shown when nothing is chosen.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Character Graphic Item List")]
public class CharacterGraphicItemListAsset : ScriptableObject
{
    [SerializeField] private CharacterGraphicItemAsset[] items;
    [SerializeField] private CharacterGraphicItemAsset defaultItem;

    public CharacterGraphicItemAsset[] Items { get { return items; } }

    public CharacterGraphicItemAsset DefaultItem { get { return defaultItem; } }

    /// <summary>
    /// Checks the default first, then Items in order. An id that matches nothing also returns the
    /// default.
    /// </summary>
    public CharacterGraphicItemAsset FindItem(string _id)
    {
        if (DefaultItem.ID == _id)
        {
            return DefaultItem;
        }

        foreach (CharacterGraphicItemAsset asset in Items)
        {
            if (asset.ID == _id)
            {
                return asset;
            }
        }
        return DefaultItem;
    }

    public CharacterGraphicItemAsset GetRandomItem()
    {
        // The integer Random.Range excludes its maximum, so the index always falls within Items.
        // An empty array throws.
        return Items[Random.Range(0, items.Length)];
    }
}
