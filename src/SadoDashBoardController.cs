/*
 * Holds app-wide state that other components read through static members: the current reply, the
 * selected ship, the auto-centre flag and a zoom value. Start sets the frame rate and physics
 * mode, assigns ship from code 29HE with auto-centre on, and then calls ActiveShip on the
 * SelectShip found on SelectionHES.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SadoDashBoardController : MonoBehaviour
{
    public static JsonData jsonData { get; set; }

    public static Ship ship;

    public static bool autoCenter { get; set; }

    public static float zoomMapValue;

    private GameObject Exit;

    [SerializeField]
    private Button ExitButton;

    public SelectShip selectShip;

    // Start is called before the first frame update
    void Start()
    {
        // Caps rendering at 15 frames per second and turns off automatic physics stepping.
        Application.targetFrameRate = 15;
        Physics.autoSimulation = false;
        Exit = GameObject.Find("Attribution/Canvas").gameObject;

        ExitButton.enabled = false;

        // Overwrites any ship set earlier, such as GetMethod's fallback, if this Start runs after
        // it.
        ship = new Ship("29HE");
        autoCenter = true;
        zoomMapValue = 4.5f;


        selectShip= GameObject.Find("SelectionHES").GetComponent<SelectShip>();

        selectShip.ActiveShip();

    }

    void Awake()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }
    void QuitApp()
    {
        Application.Quit();
        Debug.Log("SadoDashBoard is closing");
    }

    public GameObject GetChildGameObject(GameObject fromGameObject, string withName)
    {
        Transform[] ts = fromGameObject.GetComponentsInChildren<Transform>();
        Transform childTransform = ts.FirstOrDefault(k => k.gameObject.name == withName);
        if (childTransform == null) return null;
        return childTransform.gameObject;
    }
}
