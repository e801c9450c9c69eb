/*
 * Switches the map's imagery between two Mapbox style sources using a pair of on/off buttons, so
 * that only the button for the other state is visible. Start finds the toggle panel and both
 * buttons, wires both buttons to the same ToggleButton handler, and starts with the Off button
 * shown. ToggleButton works out which button was pressed from the UI event system's current
 * selection. It then swaps which button is visible, sets the image layer source and redraws the
 * map.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mapbox.Utils;
using Mapbox.Map;
using Mapbox.Unity.Map;
using Mapbox.Unity.MeshGeneration.Factories;
using Mapbox.Unity.Utilities;
using System.Linq;

public class SatelliteController : MonoBehaviour
{
    [SerializeField] private Button Sat_Switch_On;
    [SerializeField] private Button Sat_Switch_Off;
    /// <summary>
    /// Start does not look this up, so it must be assigned in the inspector before ToggleButton
    /// runs.
    /// </summary>
    [SerializeField] private AbstractMap _map;
    private GameObject SatToggle;
    private Text testURLMapKey;

    private void Start()
    {
        //Buscamos el panel que activa la capa de satelite.
        SatToggle = this.transform.Find("Panel/Satellite/ToggleSatellite").gameObject;
        //Buscamos el boton para activar la capa.
        Sat_Switch_Off = GameObject.Find("Sat_Switch_Off").GetComponent<Button>();
        // Both buttons share one listener; ToggleButton tells them apart by the name of the
        // selected object, not by which listener fired.
        Sat_Switch_Off.onClick.AddListener(ToggleButton);
        //Buscamos el boton para desactivar la capa.
        Sat_Switch_On = GameObject.Find("Sat_Switch_On").GetComponent<Button>();
        Sat_Switch_On.onClick.AddListener(ToggleButton);
        //Ponemos en los 'Switch' el layer correspondiente a 'Outdoors' para que cuando se inicien aparezca en los botones con este tipo de mapa.
        GetChildGameObject(this.transform.gameObject, "Sat_Switch_On").SetActive(false);
        GetChildGameObject(this.transform.gameObject, "Sat_Switch_Off").SetActive(true);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void Awake()
    {
    }

    public void ToggleButton()
    {

        // Only a selection whose parent is named ToggleSatellite is handled; a click from anywhere
        // else leaves the map unchanged.
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "ToggleSatellite")
        {
            if (EventSystem.current.currentSelectedGameObject.name == "Sat_Switch_On")
            {
                // Pressing On hides On and shows Off, so the visible button always offers the
                // opposite action.
                SatToggle.transform.Find("Sat_Switch_Off").gameObject.SetActive(true);
                SatToggle.transform.Find("Sat_Switch_On").gameObject.SetActive(false);
                _map.ImageLayer.SetLayerSource("mapbox://styles/example-user/cld2ziprh000a01rwf2hpcbw6");
                // Applies the new layer source to the map that is already drawn.
                _map.UpdateMap();
                return;
            }
            else
            {
                if (EventSystem.current.currentSelectedGameObject.name == "Sat_Switch_Off")
                {
                    SatToggle.transform.Find("Sat_Switch_Off").gameObject.SetActive(false);
                    SatToggle.transform.Find("Sat_Switch_On").gameObject.SetActive(true);
                    _map.ImageLayer.SetLayerSource("mapbox://styles/example-user/cl4mno5c9004z14s2pl1qhxr1");
                    _map.UpdateMap();
                }
            }
        }
    }

    public GameObject GetChildGameObject(GameObject fromGameObject, string withName)
    {
        var ts = fromGameObject.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren includes the root and skips inactive children, so the first
        // active match in hierarchy order wins, and null is returned when nothing matches.
        Transform t = ts.FirstOrDefault(k => k.gameObject.name == withName);
        if (t == null)
        {
            return null;
        }
        return t.gameObject;
    }
}
