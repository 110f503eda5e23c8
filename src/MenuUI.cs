/*
 * Menu buttons call LoadLevel with a scene build index, or QuitLevel; before loading, every button
 * is hidden and the loading text is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    public GameObject[] buttons;
    public GameObject loadingText;
    public void LoadLevel(int index)
    {
        Loading();
        SceneManager.LoadScene(index);
    }

    public void QuitLevel()
    {
        Application.Quit();
    }

    void Loading()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
        loadingText.SetActive(true);
    }
}
