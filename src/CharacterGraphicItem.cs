/*
 * Drives one dress-up layer: an Image that shows either the list's default sprite or one indexed
 * item. The choice is saved to player prefs under a key made of the level letter plus the layer
 * id. Awake picks the A or B sprite list from the game mode and restores the saved index, where -1
 * means default. The choice changes by cycling or through a shared category menu, whose callbacks
 * update the index, save it, burst particles and reset any exclusive layers. Each index change
 * asks the linked reset button to recheck its visibility.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CharacterGraphicItem : MonoBehaviour
{
    [SerializeField] private string id;
    [SerializeField] private CharacterGraphicItemListAsset spritesA, spritesB;
    private CharacterGraphicItemListAsset sprites;
    [SerializeField] private MenuCategory categoryPrefab;
    [SerializeField] private RectTransform categoryParent;

    /// <summary>
    /// Shared by all layers. It is created on first use and reused by whichever layer opens a menu
    /// next, for as long as it exists.
    /// </summary>
    private static MenuCategory clickedCategory;

    private Image image;
    private string localID;

    [SerializeField] private CharacterGraphicItem[] exclusiveItems;
    [SerializeField] private RectTransform particleBurstPosition, particleBurstPosition2;

    [SerializeField] private ButtonReset reset;

    /// <summary>
    /// -1 means the default sprite; 0 and up index into sprites.Items.
    /// </summary>
    private int _currentItem = -1;
    public int currentItem
    {
        get { return _currentItem; }
        private set
        {
            _currentItem = value;
            // Every assignment, including the ones in Awake, makes the reset button recheck all of
            // its layers.
            reset?.CheckLayers();
        }
    }

    private void Awake()
    {
        if(GameModeData.Level == GameModeData.BinaryOption.A)
        {
            sprites = spritesA;
        }
        else
        {
            sprites = spritesB;
        }

        image = GetComponent<Image>();

        // For level A and id Pants the key is APants, so each level keeps its own saves.
        localID = GameModeData.Level.ToString() + id;
        
        if (!PlayerPrefs.HasKey(localID))
        {
            currentItem = -1;
            image.sprite = sprites.DefaultItem.Sprite1;
        }
        else
        {
            // Any stored value other than -1 is used directly as an index into Items.
            currentItem = PlayerPrefs.GetInt(localID);
            if (currentItem == -1)
            {
                image.sprite = sprites.DefaultItem.Sprite1;
            }
            else
            {
                image.sprite = sprites.Items[currentItem].Sprite1;
            }
        }

        // Special position for Pants
        if(GameModeData.Level == GameModeData.BinaryOption.B && id == "Pants")
        {
            // In level B, pants move to sibling index 1, so they draw just above the first
            // sibling.
            transform.SetSiblingIndex(1);
        }
    }

    public void CycleNextItem()
    {
        // Cycles -1, 0, 1 up to Length-1, then back to -1. With 3 items, index 2 becomes 3, which
        // wraps to -1.
        currentItem++;
        
        if (currentItem == sprites.Items.Length)
        {
            currentItem = -1;
        }

        if (currentItem == -1)
        {
            image.sprite = sprites.DefaultItem.Sprite1;
        }
        else
        {
            image.sprite = sprites.Items[currentItem].Sprite1;
            SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition.transform.position);
        }
        // Saved after every step, including a wrap back to default.
        PlayerPrefs.SetInt(localID, currentItem);
    }

    private void CreateCategoryMenu()
    {
        if (clickedCategory == null)
        {
            clickedCategory = Instantiate(categoryPrefab);
            clickedCategory.transform.SetParent(categoryParent, false);
            clickedCategory.transform.SetAsLastSibling();
        }
    }

    public void OpenItemMenu()
    {
        CreateCategoryMenu();

        // The callback receives the chosen index, or -1 when the shown item is toggled off. The
        // current index lets the menu mark the active slot.
        clickedCategory.Initialize(sprites.Items, sprites.DefaultItem.Sprite1, image, delegate (int index)
        {
            //Burst Particles!
            if (index != -1)
            {
                if (particleBurstPosition2 != null)
                {
                    // With two burst points, the first half of the items bursts at the first
                    // point. With 5 items, 5 / 2 = 2, so indices 0-1 use the first point and 2-4
                    // use the second.
                    if (index < sprites.Items.Length / 2)
                    {
                        SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition.transform.position);
                    }
                    else
                    {
                        SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition2.transform.position);
                    }
                }
                else
                {
                    SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition.transform.position);
                }
            }
            currentItem = index;
            PlayerPrefs.SetInt(localID, currentItem);
            // Exclusive layers are cleared after any choice, including a return to default.
            foreach(CharacterGraphicItem item in exclusiveItems)
            {
                item.ResetToDefault();
            }
        }, currentItem);
    }

    /// <summary>
    /// Shares one menu between this layer and _secondGroup. The menu's slot count must equal both
    /// item counts added together. Each callback updates its own layer with the same burst and
    /// exclusive-reset rules.
    /// </summary>
    public void OpenItemMenuComposite(CharacterGraphicItem _secondGroup)
    {
        CreateCategoryMenu();

        clickedCategory.Initialize(sprites.Items, sprites.DefaultItem.Sprite1, image, delegate (int index)
        {
            //Burst Particles!
            if (index != -1)
            {
                if (particleBurstPosition2 != null)
                {
                    if (index < sprites.Items.Length / 2)
                    {
                        SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition.transform.position);
                    }
                    else
                    {
                        SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition2.transform.position);
                    }
                }
                else
                {
                    SceneParticleFX.Instance.CreateParticleBurst(this.particleBurstPosition.transform.position);
                }
            }
            currentItem = index;
            PlayerPrefs.SetInt(localID, currentItem);
            foreach (CharacterGraphicItem item in exclusiveItems)
            {
                item.ResetToDefault();
            }
        }, currentItem,
        _secondGroup.sprites.Items, _secondGroup.sprites.DefaultItem.Sprite1, _secondGroup.image, delegate (int index)
        {
            //Burst Particles!
            if (index != -1)
            {
                if (_secondGroup.particleBurstPosition2 != null)
                {
                    if (index < _secondGroup.sprites.Items.Length / 2)
                    {
                        SceneParticleFX.Instance.CreateParticleBurst(_secondGroup.particleBurstPosition.transform.position);
                    }
                    else
                    {
                        SceneParticleFX.Instance.CreateParticleBurst(_secondGroup.particleBurstPosition2.transform.position);
                    }
                }
                else
                {
                    SceneParticleFX.Instance.CreateParticleBurst(_secondGroup.particleBurstPosition.transform.position);
                }
            }
            _secondGroup.currentItem = index;
            PlayerPrefs.SetInt(_secondGroup.localID, _secondGroup.currentItem);
            foreach (CharacterGraphicItem item in _secondGroup.exclusiveItems)
            {
                item.ResetToDefault();
            }
        }, _secondGroup.currentItem);
    }

    public void ResetToDefault()
    {
        // The null-conditional leaves the sprite null when no default item is set.
        image.sprite = sprites.DefaultItem?.Sprite1;
        currentItem = -1;
        PlayerPrefs.SetInt(localID, currentItem);
    }
}
