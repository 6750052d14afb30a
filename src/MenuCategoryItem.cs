/*
 * Makes one menu slot toggle an item on a target image. The first child's Image shows the
 * thumbnail, and this object's own Image serves as the glow.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button), typeof(Image))]
public class MenuCategoryItem : MonoBehaviour
{
    private Button button;
    private Image image;
    private Image glow;

    public bool Glow
    {
        set { glow.enabled = value; }
    }

    private void Awake()
    {
        button = GetComponent<Button>();
        image = transform.GetChild(0).GetComponent<Image>();
        glow = GetComponent<Image>();
    }

    public MenuCategoryItem Initialize(CharacterGraphicItemAsset _item, Sprite _default, Image _canvas, int _index, System.Action<int> _saveAction, bool _glowing, System.Action<bool> _groupGlow)
    {
        image.sprite = _item.Thumbnail;

        // Old listeners are cleared because the same slot is re-initialized every time a menu
        // opens.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            // Clicking the item already shown reverts to the default and reports -1. Otherwise the
            // item is applied, its index reported, and the glow moved to this slot.
            if(_canvas.sprite == _item.Sprite1)
            {
                _canvas.sprite = _default;
                _saveAction(-1);
                Glow = false;
            }
            else
            {
                _canvas.sprite = _item.Sprite1;
                _saveAction(_index);
                _groupGlow(false);
                Glow = true;
            }
        });

        Glow = _glowing;

        return this;
    }
}
