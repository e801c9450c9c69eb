/*
 * Mirrors eight navigation Text fields from SadoDashBoardController.jsonData. Start finds the
 * fields by scene path once, and Update copies the current value strings every frame once a reply
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;
public class NavigationPanelController : MonoBehaviour
{
    private Text _latitude;

    private Text _longitude;

    private Text _speed;

    private Text _heading;

    private Text _sog;

    private Text _cog;

    private Text _depth;

    private Text _lastUDP;

    // Start is called before the first frame update
    void Start()
    {
        // Paths start at SadoDataNavigation and must be active in the hierarchy, or Find returns
        // null and GetComponent throws.
        _latitude = GameObject.Find("SadoDataNavigation/Panel/Latitude/LatitudeData").GetComponent<Text>();
        _longitude = GameObject.Find("SadoDataNavigation/Panel/Longitude/LongitudeData").GetComponent<Text>();
        _speed = GameObject.Find("SadoDataNavigation/Panel/Speed/SpeedData").GetComponent<Text>();
        _heading = GameObject.Find("SadoDataNavigation/Panel/Heading/HeadingData").GetComponent<Text>();
        _sog = GameObject.Find("SadoDataNavigation/Panel/SOG/SOGData").GetComponent<Text>();
        _cog = GameObject.Find("SadoDataNavigation/Panel/COG/COGData").GetComponent<Text>();
        _depth = GameObject.Find("SadoDataNavigation/Panel/Depth/DepthData").GetComponent<Text>();
        _lastUDP = GameObject.Find("SadoDataNavigation/Panel/Last/LastUDP").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Until GetMethod stores its first reply, the texts keep their scene values.
        if (SadoDashBoardController.jsonData == null)
            return;
        _latitude.text = SadoDashBoardController.jsonData.sadodata.map.navigation.lat.value;

        _longitude.text = SadoDashBoardController.jsonData.sadodata.map.navigation.lon.value;

        _speed.text = SadoDashBoardController.jsonData.sadodata.map.navigation.velocity.value;

        // Heading is taken from htd. Latitude and longitude appear in their received form, not as
        // the decimal degrees GetMethod computes.
        _heading.text = SadoDashBoardController.jsonData.sadodata.map.navigation.htd.value;

        _sog.text = SadoDashBoardController.jsonData.sadodata.map.navigation.sog.value;

        _cog.text = SadoDashBoardController.jsonData.sadodata.map.navigation.cog.value;

        _depth.text = SadoDashBoardController.jsonData.sadodata.map.navigation.depth.value;

        _lastUDP.text = SadoDashBoardController.jsonData.sadodata.map.navigation.Date_Time.value;
    }
}
