/*
 * Asks SceneManager to load the named scene; the switch happens after the current frame.
 */
using UnityEngine.SceneManagement;

public static class Loading
{
    public static void LoadLevel(string name)
    {
        SceneManager.LoadScene(name);
    }
}
