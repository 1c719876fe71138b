/*
 * Keeps a dropdown in sync with the saved "moveType" value, reading it at start and saving each
 * change.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class moveType : MonoBehaviour
{
    public TMP_Dropdown m_Dropdown;

    void Start()
    {
        if(PlayerPrefs.HasKey("moveType")){
            int t = PlayerPrefs.GetInt("moveType");

            // All three branches assign the stored number, so any saved value goes straight to the
            // dropdown.
            if(t == 0){
                m_Dropdown.value = 0;
            }else if (t == 1)
            {
                m_Dropdown.value = 1;
            }else{
                m_Dropdown.value = t;
            }
        }else{
            // With nothing saved, 2 is stored, but the dropdown keeps its scene value.
            PlayerPrefs.SetInt("moveType",2);
        }
        // The listener is added after the initial assignment, so setting the value at start does
        // not write back.
        m_Dropdown.onValueChanged.AddListener(delegate {
            DropdownValueChanged(m_Dropdown);
            });
    }

    public void DropdownValueChanged(TMP_Dropdown change){
        PlayerPrefs.SetInt("moveType",m_Dropdown.value);
    }
}
