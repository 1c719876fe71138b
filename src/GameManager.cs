/*
 * Runs a single play session and keeps the shared state in PlayerPrefs that PlayerCollision and
 * addMobManager also read and write. Start shows the saved car and sets "startScoring" to 1 and
 * "continuedGame" to 0. ContinueGame resumes after a crash: it opens the rewarded ad, removes
 * obstacles, and turns movement back on. EndGame hides the banner and reloads the active scene,
 * and when online it counts restarts in "startedGame" to decide when to show an interstitial. The
 * scripts talk through these PlayerPrefs keys, not through direct calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{

    public PlayerMovement movement;

    private bool gamehasEnded;
    public float restartDelay = 1f;

    public addMobManager addmbmng;
    public Button continueButton;

    /// <summary>
    /// Both loops below assume this array holds eight assigned car objects.
    /// </summary>
    public GameObject[] cars = new GameObject[8];

    void Start()
    {
        setActiveCar();
        PlayerPrefs.SetInt("startScoring", 1);
        PlayerPrefs.SetInt("continuedGame", 0);
    }

    public void setActiveCar()
    {
        for(int i=0;i<8;i++){
            cars[i].gameObject.SetActive(false);
        }
        
        // The saved car number starts at 1, so a stored 3 turns on cars[2]; if nothing is saved,
        // car 1 is stored and shown.
        if(!PlayerPrefs.HasKey("defaultCar")){
            PlayerPrefs.SetInt("defaultCar",1);
            cars[0].gameObject.SetActive(true);
        }else{
            int carIndex = PlayerPrefs.GetInt("defaultCar")-1;
            cars[carIndex].gameObject.SetActive(true);
        }
        
    }

    public void CompleteLevel()
    {
        Debug.Log("END LEVEL");
    }

    public void ContinueGame()
    {
        addmbmng.HideBanner();
        addmbmng.UserOptToWatchAd();

        // Removes every Obstacle-tagged object except those named exactly "Obstacle".
        GameObject[] result = GameObject.FindGameObjectsWithTag("Obstacle");
        foreach (GameObject item in result)
        {
            if(item.name != "Obstacle"){
                Destroy(item);
            }
        }

        // PlayerCollision.EndGame checks this flag, so a second crash in the same run shows no
        // lose panel or countdown.
        PlayerPrefs.SetInt("continuedGame", 1);
        continueButton.gameObject.SetActive(false);
        if (!movement.enabled)
            movement.enabled = true;
        // With this back at 1, PlayerCollision.Update hides the lose panel and resets its
        // countdown to 5.
        PlayerPrefs.SetInt("startScoring", 1);
    }

    public void EndGame()
    {
        if (PlayerPrefs.GetInt("isInternet") == 1)
        {
            addmbmng.HideBanner();
        }
        restart();
    }

    private void restart()
    {


        if (PlayerPrefs.GetInt("isInternet") == 1)
        {


            // The counter goes 0→1→2, then at 2 it requests an interstitial and moves to 3, and at
            // 3 it shows the ad and drops back to 1; after that, every third online restart shows
            // an ad.
            if (PlayerPrefs.GetInt("startedGame") >= 3)
            {
                PlayerPrefs.SetInt("startedGame", 1);
                addmbmng.ShowFullScreenAd();
            }
            else if (PlayerPrefs.GetInt("startedGame") == 2)
            {
                addmbmng.RequestFullScreenAd();
                PlayerPrefs.SetInt("startedGame", PlayerPrefs.GetInt("startedGame") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("startedGame", PlayerPrefs.GetInt("startedGame") + 1);
            }
        }
        // Reloading runs Start again, which resets the run flags.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void backHome()
    {
        addmbmng.HideBanner();
        // Loads the first scene in the build order.
        SceneManager.LoadScene(0);
    }


}
