/*
 * Main menu: applies the saved volume to the scene's audio and starts one of two game modes by
 * loading the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    private AudioSource[] allAudioSources = new AudioSource[5];
     void Start(){
         // Saves the default of 5 so later reads in this and other scripts get a value.
         if (!PlayerPrefs.HasKey("volume"))
        {
            PlayerPrefs.SetInt("volume",5);
        }
         allAudioSources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioS in allAudioSources)
        {
            // The volume runs from 0 to 10, so 5 becomes 0.5.
            audioS.volume = PlayerPrefs.GetInt("volume")/10f;
        }
    }
    public void PlayGame()
    {
        // Both play buttons load the same next scene; only the saved "gameType" (1 or 2) tells the
        // modes apart.
        PlayerPrefs.SetInt("gameType",1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void PlayGameLevels()
    {
        PlayerPrefs.SetInt("gameType",2);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        //butuna bas quit console da
        //ordan bak
        Debug.Log("QUIT");
        // Application.Quit has no effect in the Unity editor, so the log line is the only sign
        // there.
        Application.Quit();
    }

}
