/*
 * Shows or hides three scene panels with pairs of on/off switch buttons, one pair per panel. Start
 * caches the three toggle containers below this object and the three panels, which it finds by
 * name in the scene. It then wires all six buttons to ToggleButton and shows each On button while
 * hiding each Off button. ToggleButton reads the pressed button from the EventSystem, picks the
 * pair by the button's parent name and the action by the button's own name. It then swaps which
 * switch is visible and sets that panel's visibility, relying on the fields cached in Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Mapbox.Unity.Map;

public class UWController : MonoBehaviour
{
    [SerializeField]
    private Button Nav_Switch_On;
    [SerializeField]
    private Button Nav_Switch_Off;
    [SerializeField]
    private Button Meteo_Switch_On;
    [SerializeField]
    private Button Meteo_Switch_Off;
    [SerializeField]
    private Button Tss_Switch_On;
    [SerializeField]
    private Button Tss_Switch_Off;

    GameObject NavToggle;
    GameObject MeteoToggle;
    GameObject TssToggle;
    GameObject NavPanel;
    GameObject MeteoPanel;
    GameObject TssPanel;

    void Start()
    {
        Debug.Log("Vamos a Manejar Botones !!");

        // These paths are relative to this object; if a path is missing, Find returns null and
        // reading .gameObject throws.
        NavToggle = transform.Find("Panel/Nav/ToggleNavigation").gameObject;
        MeteoToggle = transform.Find("Panel/Met/ToggleMeteo").gameObject;
        TssToggle = transform.Find("Panel/T/ToggleTss").gameObject;

        // GameObject.Find searches the whole scene and skips inactive objects, so each panel must
        // be active when Start runs; all three then start visible.
        NavPanel = GameObject.Find("Navigation");
        NavPanel.SetActive(true);

        MeteoPanel = GameObject.Find("Meteo");
        MeteoPanel.SetActive(true);
        TssPanel = GameObject.Find("Tss");
        TssPanel.SetActive(true);

        // These scene-wide lookups overwrite the serialized values and must run before the Off
        // buttons are deactivated below, or GameObject.Find would no longer see them.
        Nav_Switch_On = GameObject.Find("Navigation_Switch_On").GetComponent<Button>();
        Nav_Switch_On.onClick.AddListener(ToggleButton);
        Nav_Switch_Off = GameObject.Find("Navigation_Switch_Off").GetComponent<Button>();
        Nav_Switch_Off.onClick.AddListener(ToggleButton);

        Meteo_Switch_On = GameObject.Find("Meteo_Switch_On").GetComponent<Button>();
        Meteo_Switch_On.onClick.AddListener(ToggleButton);
        Meteo_Switch_Off = GameObject.Find("Meteo_Switch_Off").GetComponent<Button>();
        Meteo_Switch_Off.onClick.AddListener(ToggleButton);

        Tss_Switch_On = GameObject.Find("Tss_Switch_On").GetComponent<Button>();
        Tss_Switch_On.onClick.AddListener(ToggleButton);
        Tss_Switch_Off = GameObject.Find("Tss_Switch_Off").GetComponent<Button>();
        Tss_Switch_Off.onClick.AddListener(ToggleButton);

        // Initial state matches the visible panels: only each On switch is shown.
        GetChildGameObject(gameObject, "Navigation_Switch_On").SetActive(true);
        GetChildGameObject(gameObject, "Meteo_Switch_On").SetActive(true);
        GetChildGameObject(gameObject, "Tss_Switch_On").SetActive(true);

        GetChildGameObject(gameObject, "Navigation_Switch_Off").SetActive(false);
        GetChildGameObject(gameObject, "Meteo_Switch_Off").SetActive(false);
        GetChildGameObject(gameObject, "Tss_Switch_Off").SetActive(false);
    }

    void Update()
    {
        
    }

    void Awake()
    {

    }    

    public void ToggleButton()
    {
        Debug.Log("Detectado Evento Boton !!");

        // The selected object is expected to be the button just pressed; its parent's name must
        // match a toggle container found in Start, and presses under any other parent do nothing.
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "ToggleNavigation")
        {
            // Pressing On hides the panel and puts the Off switch in its place, so the next press,
            // now on Off, shows the panel again.
            if (EventSystem.current.currentSelectedGameObject.name == "Navigation_Switch_On")
            {
                Debug.Log("Boton Navegacion !!");
                NavToggle.transform.Find("Navigation_Switch_Off").gameObject.SetActive(true);
                NavToggle.transform.Find("Navigation_Switch_On").gameObject.SetActive(false);
                NavPanel.SetActive(false);
            }
            else if (EventSystem.current.currentSelectedGameObject.name == "Navigation_Switch_Off")
            {
                NavToggle.transform.Find("Navigation_Switch_Off").gameObject.SetActive(false);
                NavToggle.transform.Find("Navigation_Switch_On").gameObject.SetActive(true);
                NavPanel.SetActive(true);
            }

        }
        else if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "ToggleMeteo")
        {
            Debug.Log("Boton Meteo !!");

            if (EventSystem.current.currentSelectedGameObject.name == "Meteo_Switch_On")
            {
                MeteoToggle.transform.Find("Meteo_Switch_Off").gameObject.SetActive(true);
                MeteoToggle.transform.Find("Meteo_Switch_On").gameObject.SetActive(false);
                MeteoPanel.SetActive(false);

            }
            else if (EventSystem.current.currentSelectedGameObject.name == "Meteo_Switch_Off")
            {
                MeteoToggle.transform.Find("Meteo_Switch_Off").gameObject.SetActive(false);
                MeteoToggle.transform.Find("Meteo_Switch_On").gameObject.SetActive(true);
                MeteoPanel.SetActive(true);

            }
        }
        else if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "ToggleTss")
        {
            Debug.Log("Boton Tss !!");

            if (EventSystem.current.currentSelectedGameObject.name == "Tss_Switch_On")
            {
                TssToggle.transform.Find("Tss_Switch_Off").gameObject.SetActive(true);
                TssToggle.transform.Find("Tss_Switch_On").gameObject.SetActive(false);
                TssPanel.SetActive(false);
            }
            else if (EventSystem.current.currentSelectedGameObject.name == "Tss_Switch_Off")
            {
                TssToggle.transform.Find("Tss_Switch_Off").gameObject.SetActive(false);
                TssToggle.transform.Find("Tss_Switch_On").gameObject.SetActive(true);
                TssPanel.SetActive(true);
            }
        }
    }    
    
    /// <summary>
    /// Returns the first object named withName among fromGameObject itself and its descendants, or
    /// null when none matches. GetComponentsInChildren with no arguments skips inactive objects, so
    /// an inactive child is never found.
    /// </summary>
    public GameObject GetChildGameObject(GameObject fromGameObject, string withName)
    {
        var childrenTransform = fromGameObject.GetComponentsInChildren<Transform>();
        var childTransform = childrenTransform.FirstOrDefault(k => k.gameObject.name == withName);
        if (childTransform == null)
        {
            return null;
        }
        return childTransform.gameObject;
    }
}
