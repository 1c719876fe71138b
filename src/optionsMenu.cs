/*
 * Keeps a difficulty dropdown in sync with the saved "diffValue" and shows or hides the movement
 * dropdown and its label. They are hidden when difficulty is 0 and shown for any other value, both
 * at start and on each change.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class optionsMenu : MonoBehaviour
{
    public TMP_Dropdown m_Dropdown;
    public TMP_Dropdown move_Dropdown;

    public TMP_Text move_text;

    void Start()
    {
        if(PlayerPrefs.HasKey("diffValue")){
            int t = PlayerPrefs.GetInt("diffValue");

            if(t == 0){
                m_Dropdown.value = 0;
            }else if (t == 1)
            {
                m_Dropdown.value = 1;
            }else{
                m_Dropdown.value = t;
            }
        }else{
            // On first run, saves whatever the dropdown shows in the scene, so the check below
            // always has a stored value.
            PlayerPrefs.SetInt("diffValue",m_Dropdown.value);
        }

        // Uses the same visibility rule as DropdownValueChanged, so the screen opens in the
        // correct state.
        if(PlayerPrefs.GetInt("diffValue") == 0){
            move_Dropdown.gameObject.SetActive(false);
            move_text.gameObject.SetActive(false);
        }else{
            move_Dropdown.gameObject.SetActive(true);
            move_text.gameObject.SetActive(true);
        }

        // The listener is added after the initial assignment, so loading the saved value does not
        // save it again.
        m_Dropdown.onValueChanged.AddListener(delegate {
            DropdownValueChanged(m_Dropdown);
            });
    }

    public void DropdownValueChanged(TMP_Dropdown change){
        // The value is saved before the visibility update, so other scripts read the new
        // difficulty at once.
        PlayerPrefs.SetInt("diffValue",m_Dropdown.value);
        if(m_Dropdown.value == 0){
            move_Dropdown.gameObject.SetActive(false);
            move_text.gameObject.SetActive(false);
        }else{
            move_Dropdown.gameObject.SetActive(true);
            move_text.gameObject.SetActive(true);
        }
    }
}
