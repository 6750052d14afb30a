/*
 * Spawns a copy of the panel prefab under the hierarchy root, placed last so it draws above its
 * siblings, and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPanel : MonoBehaviour
{
    [SerializeField] private RectTransform panelPrefab;

    public void OpenPanel()
    {
        RectTransform panel = Instantiate(panelPrefab);
        panel.SetParent(transform.root, false);
        panel.SetAsLastSibling();

        AudioManager.Instance?.PlaySFX("button");
    }
}
