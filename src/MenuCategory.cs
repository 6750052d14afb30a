/*
 * Binds a fixed row of menu slots to one or two item lists. Each Initialize checks that the slot
 * count matches, and builds a group-glow action for each list that toggles only that list's slots.
 * It then initializes every slot with its item, target image, index within its list, save callback
 * and whether it is the current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCategory : MonoBehaviour
{
    [SerializeField] private MenuCategoryItem[] items;

    public MenuCategory Initialize(CharacterGraphicItemAsset[] _items, Sprite _default, Image _canvas, System.Action<int> _saveAction, int _currentSelection)
    {
        if(items.Length != _items.Length)
        {
            throw new System.Exception("Array lengths don't match.");
        }

        // The action captures _items, so it only touches the slots that belong to this list.
        System.Action<bool> GroupGlow = delegate (bool value)
        {
            for (int i = 0; i < _items.Length; i++)
            {
                items[i].Glow = value;
            }
        };

        for (int i = 0; i < _items.Length; i++)
        {
            items[i].Initialize(_items[i], _default, _canvas, i, _saveAction, i == _currentSelection, GroupGlow);
        }
        return this;
    }

    public MenuCategory Initialize(CharacterGraphicItemAsset[] _items1, Sprite _default1, Image _canvas1, System.Action<int> _saveAction1, int _currentSelection1,
        CharacterGraphicItemAsset[] _items2, Sprite _default2, Image _canvas2, System.Action<int> _saveAction2, int _currentSelection2)
    {
        if (items.Length != _items1.Length + _items2.Length)
        {
            throw new System.Exception("Array lengths don't match.");
        }

        System.Action<bool> GroupGlow1 = delegate (bool value)
        {
            for (int i = 0; i < _items1.Length; i++)
            {
                items[i].Glow = value;
            }
        };
        System.Action<bool> GroupGlow2 = delegate (bool value)
        {
            for (int i = 0; i < _items2.Length; i++)
            {
                // The second list fills the slots after the first. With 4 and 3 items, slots 0-3
                // belong to list one and 4-6 to list two, yet each slot still receives its index
                // within its own list.
                items[_items1.Length + i].Glow = value;
            }
        };

        for (int i = 0; i < _items1.Length; i++)
        {
            items[i].Initialize(_items1[i], _default1, _canvas1, i, _saveAction1, i == _currentSelection1, GroupGlow1);
        }
        for (int i = 0; i < _items2.Length; i++)
        {
            items[_items1.Length + i].Initialize(_items2[i], _default2, _canvas2, i, _saveAction2, i == _currentSelection2, GroupGlow2);
        }
        return this;
    }
}
