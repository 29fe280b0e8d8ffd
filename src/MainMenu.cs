/*
 * Menu scene controller that hides the instructions panel and starts the menu music, then handles
 * buttons to load Level_1, show or hide instructions, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject panel_Instrucciones;

    // Start is called before the first frame update
    void Start()
    {
        panel_Instrucciones.SetActive(false);
        FindObjectOfType<AudioManager>().Play("Menu");
    }

    public void PlayGame()
    {
        // The AudioManager survives the scene change, so the music switch made here carries into
        // the level.
        SceneManager.LoadScene("Level_1");
        FindObjectOfType<AudioManager>().Pause("Menu");
        FindObjectOfType<AudioManager>().Play("Theme");
    }

    public void ActivarPanel()
    {
        panel_Instrucciones.SetActive(true);
    }

    public void DesactivarPanel()
    {
        panel_Instrucciones.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
