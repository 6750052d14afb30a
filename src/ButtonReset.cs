/*
 * Shows this button only while at least one tracked layer has an item chosen. Layers call
 * CheckLayers whenever their selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonReset : MonoBehaviour
{
    public static ButtonReset resetButton;

    [SerializeField] private CharacterGraphicItem[] layers;

    private void Awake()
    {
        resetButton = this;
        CheckLayers();
    }
    public void CheckLayers()
    {
        foreach(CharacterGraphicItem graphicItem in layers)
        {
            // An index of -1 means the layer is showing its default sprite.
            if (graphicItem.currentItem != -1)
            {
                gameObject.SetActive(true);
                return;
            }
        }
        gameObject.SetActive(false);
    }
    public void PlaySound()
    {
        AudioManager.Instance?.PlaySFX("button");
        // Clears the selection glow on every menu item found in the scene.
        MenuCategoryItem[] menuCategoryItems = FindObjectsOfType<MenuCategoryItem>();
        foreach (MenuCategoryItem menuCategoryItem in menuCategoryItems)
        {
            menuCategoryItem.Glow = false;
        }
    }
}
