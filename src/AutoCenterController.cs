/*
 * Drives a two-button auto-centre switch. Start looks up the On and Off buttons, hooks both to
 * ToggleButton, and shows On with Off hidden. Each click swaps which button is visible and writes
 * the new state into the static SadoDashBoardController.autoCenter, which other components can
 * read. While On is visible the flag is true, and while Off is visible it is false.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class AutoCenterController : MonoBehaviour
{
    [SerializeField]
    private Button AutoCenter_Switch_On;
    [SerializeField]
    private Button AutoCenter_Switch_Off;
    [SerializeField]
    private Mapbox.Unity.Map.AbstractMap _map;

    private GameObject AutoCenterToggle;
    // Start is called before the first frame update
    void Start()
    {
        // The path is relative to this object's transform. Find returns null when the path is
        // missing, so .gameObject would then throw.
        AutoCenterToggle = transform.Find("Panel/AutoCenter/ToggleAutoCenter").gameObject;

        // GameObject.Find searches only active objects, so both buttons must be active when Start
        // runs.
        AutoCenter_Switch_Off = GameObject.Find("AutoCenter_Switch_Off").GetComponent<Button>();
        AutoCenter_Switch_Off.onClick.AddListener(ToggleButton);

        AutoCenter_Switch_On = GameObject.Find("AutoCenter_Switch_On").GetComponent<Button>();
        AutoCenter_Switch_On.onClick.AddListener(ToggleButton);

        // GetComponentsInChildren skips inactive children by default, so this lookup also needs
        // both buttons active. A null result would throw here.
        GetChildGameObject(this.transform.gameObject, "AutoCenter_Switch_On").transform.gameObject.SetActive(true);
        GetChildGameObject(this.transform.gameObject, "AutoCenter_Switch_Off").transform.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }
    void Awake()
    {

    }
    public void ToggleButton()
    {
        GameObject currentGameObject = EventSystem.current.currentSelectedGameObject;
        // Clicks from anything not parented under ToggleAutoCenter are ignored. The clicked button
        // is read from the event system rather than passed in.
        if (currentGameObject.transform.parent.name == "ToggleAutoCenter")
        {
            // Clicking On hides it, shows Off and clears the flag. The else branch is the mirror
            // image.
            if (EventSystem.current.currentSelectedGameObject.name == "AutoCenter_Switch_On")
            {
                this.AutoCenterToggle.transform.Find("AutoCenter_Switch_Off").transform.gameObject.SetActive(true);
                this.AutoCenterToggle.transform.Find("AutoCenter_Switch_On").transform.gameObject.SetActive(false);
                SadoDashBoardController.autoCenter = false;

            }
            else if (EventSystem.current.currentSelectedGameObject.name == "AutoCenter_Switch_Off")
            {
                this.AutoCenterToggle.transform.Find("AutoCenter_Switch_Off").transform.gameObject.SetActive(false);
                this.AutoCenterToggle.transform.Find("AutoCenter_Switch_On").transform.gameObject.SetActive(true);
                SadoDashBoardController.autoCenter = true;
            }
        }
    }
    public GameObject GetChildGameObject(GameObject fromGameObject, string withName)
    {
        // The search includes fromGameObject itself and takes the first transform whose name
        // equals withName. It returns null when none matches.
        Transform[] ts = fromGameObject.GetComponentsInChildren<Transform>();
        Transform childTransform = ts.FirstOrDefault(k => k.gameObject.name == withName);
        if (childTransform == null) return null;
        return childTransform.gameObject;
    }

}
