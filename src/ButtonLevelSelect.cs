/*
 * Maps a button's string argument to the shared game mode level. Only "A" and "B" are accepted;
 * any other value, including empty, throws.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonLevelSelect : MonoBehaviour
{
    public void SelectMode(string _level)
    {
        if (_level == "A")
        {
            GameModeData.Level = GameModeData.BinaryOption.A;
        }
        else if (_level == "B")
        {
            GameModeData.Level = GameModeData.BinaryOption.B;
        }
        else
        {
            throw new System.Exception("Level " + _level + " does not exist.");
        }
    }
}
