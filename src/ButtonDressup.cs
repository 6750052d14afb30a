/*
 * Highlights the last-pressed button among all instances. A static field remembers which button
 * shows its clicked sprite. Pressing another button restores that button's original sprite before
 * swapping in its own.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ButtonDressup : MonoBehaviour
{
    [SerializeField] private Sprite clickedSprite;
    private static ButtonDressup clickedButton;

    private Image image;
    private Sprite defaultSprite;

    private void Awake()
    {
        image = GetComponent<Image>();
        defaultSprite = image.sprite;
    }

    public void OpenItemMenu()
    {
        if (clickedButton != null)
        {
            clickedButton.image.sprite = clickedButton.defaultSprite;
        }
        image.sprite = clickedSprite;
        clickedButton = this;

        AudioManager.Instance?.PlaySFX("button");
    }
}
