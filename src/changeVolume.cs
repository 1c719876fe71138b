/*
 * Links a UI slider to the saved "volume" setting, which runs from 0 to 10 with a default of 5. It
 * applies value/10 to every AudioSource found, once at start and again on each slider change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class changeVolume : MonoBehaviour
{
    public Slider volume;
    private AudioSource[] allAudioSources = new AudioSource[5];
    void Start(){
        if (!PlayerPrefs.HasKey("volume"))
        {
            PlayerPrefs.SetInt("volume",5);
        }
        // The value is set before the listener is added, so loading it does not trigger a save.
        volume.value = PlayerPrefs.GetInt("volume");
         // Only finds sources that exist at this moment.
         allAudioSources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.volume = PlayerPrefs.GetInt("volume")/10f;
        }
        
        volume.onValueChanged.AddListener(delegate {
             ValueChangeCheck();
        });
    }
    void ValueChangeCheck(){
         // Searches again so sources created since Start also get the new volume.
         allAudioSources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
         // Rounds the slider value; for example, 6.4 is stored as 6 and applied as 0.6.
         PlayerPrefs.SetInt("volume", Mathf.RoundToInt(volume.value));
         foreach (AudioSource audioS in allAudioSources)
        {
            Debug.Log(PlayerPrefs.GetInt("volume")/10f);
            audioS.volume = PlayerPrefs.GetInt("volume")/10f;
        }
    }
}
