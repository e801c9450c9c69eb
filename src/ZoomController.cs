/*
 * Keeps a Mapbox map's zoom in step with a UI slider and two step buttons, and copies the slider
 * value to SadoDashBoardController.zoomMapValue every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Mapbox.Unity.Map;

public class ZoomController : MonoBehaviour
{
    [SerializeField]
    private GameObject ZoomSlider;

    [SerializeField]
    private AbstractMap _map;

    private Button ZoomIn;
    private Button ZoomOut;

    private Slider _slider;    

    void Start()
    {
        ZoomSlider = transform.Find("SliderZoom").gameObject;
       
        _slider = GameObject.Find("SliderZoom").GetComponent<Slider>();
        // Every change to _slider.value, including the button handlers and the assignment at the
        // end of Start, reaches the map through UpdateZoomValue.
        _slider.onValueChanged.AddListener(UpdateZoomValue);
        ZoomIn = GameObject.Find("ZoomInButton").GetComponent<Button>();
        ZoomIn.onClick.AddListener(ZoomIncrease);
        ZoomOut = GameObject.Find("ZoomOutButton").GetComponent<Button>();
        ZoomOut.onClick.AddListener(ZoomDecrease);

        _slider.value = _map.Zoom;
    }

    void Awake()
    {
        
    }

    void Update()
    {
        SadoDashBoardController.zoomMapValue = _slider.value;
    }

    void UpdateZoomValue(float _zoom)
    {
        _map.SetZoom(_slider.value);
    }

    void ZoomIncrease()
    {
        // For example, 10 becomes 10.25. Setting the slider clamps it to the slider's range and
        // fires onValueChanged, which calls SetZoom.
        float _z = _slider.value + 0.25f;
        _slider.value = _z;
        SadoDashBoardController.zoomMapValue = _z;
    }
    
    void ZoomDecrease()
    {
        float _z = _slider.value - 0.25f;
        _slider.value = _z;
        SadoDashBoardController.zoomMapValue = _z;
    }

    float SliderChange(float _value)
    {
        SadoDashBoardController.zoomMapValue = _value;
        return 0.0f;
    }
}
