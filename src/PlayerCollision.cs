/*
 * Handles the player's collisions and the crash countdown. Hitting an obstacle stops movement and
 * sets "startScoring" to 0. Hitting a star adds one to the saved star count. While "startScoring"
 * stays 0, Update keeps scheduling EndGame, which shows the lose panel and counts down to the main
 * menu. When the value returns to 1 (from GameManager), the panel hides and the timer resets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerCollision : MonoBehaviour
{
    public PlayerMovement movement;

    public Text starText;

    public float timeLeft = 5f;

    public GameObject WinPanel;

    public GameObject LoosePanel;

    public Text LoosePanelCount;

    public AudioSource motorAudio;
    public AudioSource starAudio;
    public AudioSource kickAudio;

    public addMobManager addmbmng;

    void OnCollisionEnter(Collision collisionInfo)
    {
        // The saved volume runs from 0 to 10 and defaults to 5, so 5 gives an AudioSource volume
        // of 0.5.
        int volume = 5;
        if (PlayerPrefs.HasKey("volume"))
        {
            volume = PlayerPrefs.GetInt("volume");
        }

        if (collisionInfo.collider.tag == "Obstacle")
        {
            motorAudio.Stop();
            kickAudio.Play();
            kickAudio.volume = volume / 10f;
            movement.enabled = false;
            PlayerPrefs.SetInt("startScoring", 0);
        }
        if (collisionInfo.collider.tag == "Star")
        {
            // starCount is the total after this pickup, so the text matches the value stored on
            // the next lines.
            int starCount = PlayerPrefs.GetInt("starValue") + 1;
            starAudio.Play();
            starAudio.volume = volume / 10f;
            starText.text = starCount.ToString();
            PlayerPrefs.SetInt("starValue", PlayerPrefs.GetInt("starValue") + 1);
            //DESTROY STARLARS
            GameObject[] result = GameObject.FindGameObjectsWithTag("Star");
            foreach (GameObject item in result)
            {
                if (item.active)
                {
                    Destroy(item);
                }
            }
        }
    }

    void Update()
    {
        // Update runs every frame, so one EndGame call is queued per frame while crashed, and each
        // queued call subtracts one frame's deltaTime from timeLeft.
        if(PlayerPrefs.HasKey("startScoring") && PlayerPrefs.GetInt("startScoring") == 0 && !WinPanel.active){
            Invoke("EndGame",0.5f);
        }else if(PlayerPrefs.GetInt("startScoring") == 1){
            if(LoosePanel.active){
            LoosePanel.SetActive(false);
            }
            // Resets the countdown text and timer to 5 for the next crash.
            LoosePanelCount.text = 5.ToString();
            timeLeft = 5f;
        }
    }

    void EndGame(){
        // Once the run has been continued, crashes skip the lose panel and countdown.
        if(PlayerPrefs.GetInt("continuedGame") == 0){
            
            if(!LoosePanel.active){
                LoosePanel.SetActive(true);
            }

            timeLeft -= Time.deltaTime;
            // The "0" format rounds, so 4.6 shows as 5.
            LoosePanelCount.text = timeLeft.ToString("0");
            // Leaves for scene 0 once 1 second or less remains, so the last number shown is 1.
            if(timeLeft <= 1){
                addmbmng.HideBanner();
                SceneManager.LoadScene(0);
            }            
        }
        
    }

}
