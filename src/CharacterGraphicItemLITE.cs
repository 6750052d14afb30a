/*
 * Display-only version of a layer. On wake it picks the A or B list by game mode and shows the
 * sprite saved under the same level-plus-id key; it has no menus and does no saving. A missing key
 * or -1 shows the default sprite, and any other value indexes Items.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterGraphicItemLITE : MonoBehaviour
{
    [SerializeField] private string id;
    [SerializeField] private CharacterGraphicItemListAsset spritesA, spritesB;
    private CharacterGraphicItemListAsset sprites;

    private Image image;
    private string localID;

    private void Awake()
    {
        if (GameModeData.Level == GameModeData.BinaryOption.A)
        {
            sprites = spritesA;
        }
        else
        {
            sprites = spritesB;
        }

        image = GetComponent<Image>();

        localID = GameModeData.Level.ToString() + id;

        if (!PlayerPrefs.HasKey(localID))
        {
            image.sprite = sprites.DefaultItem?.Sprite1;
            return;
        }

        int currentItem = PlayerPrefs.GetInt(localID);
        if (currentItem == -1)
        {
            image.sprite = sprites.DefaultItem.Sprite1;
            return;
        }
        image.sprite = sprites.Items[currentItem].Sprite1;
    }
}
