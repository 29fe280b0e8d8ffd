/*
 * Checks the static Enemy and Ball state every frame and, three seconds after a win or a loss,
 * shows the matching panel and swaps Theme for the result track. The button handlers reset
 * Enemy.counter and Enemy.EnemiesAlive to 3 before they load a level or the menu, because static
 * fields keep their values across scene loads. The HUD button is hidden while ui_Panel is open,
 * and each level handler shows it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Controller : MonoBehaviour
{
    public GameObject ui_Panel;
    public GameObject winPanel;
    public GameObject losePanel;

    public GameObject button;

    // Start is called before the first frame update
    void Start()
    {
        // Every panel starts hidden, whatever state it was saved in within the scene.
        if (ui_Panel.activeInHierarchy)
        {
            ui_Panel.SetActive(false);
        }

        if (winPanel.activeInHierarchy)
        {
            winPanel.SetActive(false);
        }

        if(losePanel.activeInHierarchy)
        {
            losePanel.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Game();
    }

    /// <summary>
    /// The nine Reload handlers differ only in which panel they hide, which scene they load and
    /// which result track they pause; these first three pause none.
    /// </summary>
    public void ReloadLevelOne()
    {
        button.SetActive(true);
        losePanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        // Without the reset above, the new level would start from the counts the last one left, so
        // the win and lose checks would not match its enemies and balls.
        SceneManager.LoadScene("Level_1");
        // AudioManager persists across the load, so this call reaches the same instance; calling
        // Play on an already playing Theme restarts it.
        FindObjectOfType<AudioManager>().Play("Theme");
    }

    public void ReloadLevelTwo()
    {
        button.SetActive(true);
        losePanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_2");
        FindObjectOfType<AudioManager>().Play("Theme");
    }

    public void ReloadLevelThree()
    {
        button.SetActive(true);
        losePanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_3");
        FindObjectOfType<AudioManager>().Play("Theme");
    }

    public void ReloadLose()
    {
        // The button is made active again because ActivatePanel may have hidden it.
        button.SetActive(true);
        losePanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_1");
        FindObjectOfType<AudioManager>().Play("Theme");
        // Also pauses LevelFailed, which AppearLose started when the lose panel appeared.
        FindObjectOfType<AudioManager>().Pause("LevelFailed");
    }

    public void ReloadLose_Lvl_Two()
    {
        button.SetActive(true);
        losePanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_2");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelFailed");
    }

    public void ReloadLose_Lvl_Three()
    {
        button.SetActive(true);
        losePanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_3");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelFailed");
    }

    public void ReloadWin()
    {
        button.SetActive(true);
        winPanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_1");
        FindObjectOfType<AudioManager>().Play("Theme");
        // Also pauses LevelComplete, which AppearWin started.
        FindObjectOfType<AudioManager>().Pause("LevelComplete");
    }

    public void ReloadWin_Lvl_Two()
    {
        button.SetActive(true);
        winPanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_2");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelComplete");
    }

    public void ReloadWin_Lvl_Three()
    {
        button.SetActive(true);
        winPanel.SetActive(false);
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_3");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelComplete");
    }

    /// <summary>
    /// Hides whichever of the three panels is active, so it works from the win panel or from
    /// ui_Panel.
    /// </summary>
    public void LevelTwo()
    {
        button.SetActive(true);

        if (ui_Panel.activeInHierarchy)
        {
            ui_Panel.SetActive(false);
        }

        if (winPanel.activeInHierarchy)
        {
            winPanel.SetActive(false);
        }

        if (losePanel.activeInHierarchy)
        {
            losePanel.SetActive(false);
        }
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        SceneManager.LoadScene("Level_2");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelComplete");
    }

    public void LevelThree()
    {
        button.SetActive(true);

        if (ui_Panel.activeInHierarchy)
        {
            ui_Panel.SetActive(false);
        }

        if (winPanel.activeInHierarchy)
        {
            winPanel.SetActive(false);
        }

        if (losePanel.activeInHierarchy)
        {
            losePanel.SetActive(false);    
        }

        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;

        SceneManager.LoadScene("Level_3");
        FindObjectOfType<AudioManager>().Play("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelComplete");

    }
    /// <summary>
    /// Unlike the level handlers, this one does not make the HUD button active again.
    /// </summary>
    public void Home()
    {
        if (ui_Panel.activeInHierarchy)
        {
            ui_Panel.SetActive(false);
        }

        if (winPanel.activeInHierarchy)
        {
            winPanel.SetActive(false);
        }

        if (losePanel.activeInHierarchy)
        {
            losePanel.SetActive(false);
        }

        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;

        SceneManager.LoadScene("Menu");
        FindObjectOfType<AudioManager>().Pause("Theme");
        FindObjectOfType<AudioManager>().Pause("LevelFailed");
        FindObjectOfType<AudioManager>().Pause("LevelComplete");
    }

    public void ActivatePanel()
    {
        ui_Panel.SetActive(true);
        button.SetActive(false);
    }

    public void DesactivarPanel()
    {
        ui_Panel.SetActive(false);
        button.SetActive(true);
    }

    public void Game()
    {
        // Lose needs an enemy left and outOfBalls set; clearing it at once starts AppearLose only
        // once.
        if(Enemy.EnemiesAlive > 0 && Ball.outOfBalls == true)
        {
            Ball.outOfBalls = false;
            StartCoroutine(AppearLose());
        }

        // Resetting EnemiesAlive to 3 at once stops the next frame from starting AppearWin again;
        // the lose check above runs first in the same frame.
        if(Enemy.EnemiesAlive == 0)
        {
            Enemy.EnemiesAlive = 3;
            StartCoroutine(AppearWin());
        }
    }

    /// <summary>
    /// If this component is destroyed within the three seconds, for example by a scene load, the
    /// coroutine ends and the panel never appears.
    /// </summary>
    IEnumerator AppearLose()
    {
        yield return new WaitForSeconds(3f);
        losePanel.SetActive(true);
        FindObjectOfType<AudioManager>().Pause("Theme");
        FindObjectOfType<AudioManager>().Play("LevelFailed");
    }

    IEnumerator AppearWin()
    {
        yield return new WaitForSeconds(3f);
        winPanel.SetActive(true);
        FindObjectOfType<AudioManager>().Pause("Theme");
        FindObjectOfType<AudioManager>().Play("LevelComplete");
    }

    /// <summary>
    /// Application.Quit has no effect when running inside the Unity editor.
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }
}
