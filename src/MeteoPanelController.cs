/*
 * Shows the latest weather values on the meteo panel. Start looks up ten Text fields by their
 * scene paths once. Each Update then copies the value strings from
 * SadoDashBoardController.jsonData, which GetMethod replaces on every reply, into those fields.
 */
using UnityEngine;
using UnityEngine.UI;
public class MeteoPanelController : MonoBehaviour
{
    private JsonData _jsonData;

    private Text _airTemperature;

    private Text _airHumidity;

    private Text _airPressure;

    private Text _windSpeed;

    private Text _windFromDirection;

    private Text _windSpeedGust;

    private Text _windFromDirectionGust;

    private Text _solarRadiation;

    private Text _solarRadiationPar;

    private Text _lastUDP;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find with a slash path only finds active objects along that hierarchy. A
        // missing one returns null, so GetComponent throws here.
        _airTemperature = GameObject.Find("SadoDataMeteo/AirTemperature/AirTemperatureData").GetComponent<Text>();
        _airHumidity = GameObject.Find("SadoDataMeteo/AirHumidity/AirHumidityData").GetComponent<Text>();
        _airPressure = GameObject.Find("SadoDataMeteo/AirPressure/AirPressureData").GetComponent<Text>();
        _windSpeed = GameObject.Find("SadoDataMeteo/WindSpeed/WindSpeedData").GetComponent<Text>();
        _windFromDirection = GameObject.Find("SadoDataMeteo/WindFromDirection/WindFromDirectionData").GetComponent<Text>();
        _windSpeedGust = GameObject.Find("SadoDataMeteo/WindSpeedGust/WindSpeedGustData").GetComponent<Text>();
        _windFromDirectionGust = GameObject.Find("SadoDataMeteo/WindFromDirectionGust/WindFromDirectionGustData").GetComponent<Text>();
        _solarRadiation = GameObject.Find("SadoDataMeteo/SolarRadiation/SolarRadiationData").GetComponent<Text>();
        _solarRadiationPar = GameObject.Find("SadoDataMeteo/SolarRadiationPar/SolarRadiationParData").GetComponent<Text>();
        // The timestamp shown comes from the meteo section's own Date_Time.
        _lastUDP = GameObject.Find("SadoDataMeteo/Last/LastUDP").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {

        // jsonData is set only when GetMethod receives a reply; until then the texts stay as they
        // are. Values are shown as received, with no unit added.
        if (SadoDashBoardController.jsonData == null)
            return;
        // Every frame rewrites all ten texts from the current reply. A null section anywhere along
        // the path would throw before the remaining texts are set.
        _airTemperature.text = SadoDashBoardController.jsonData.sadodata.map.meteo.airTemperature.value;

        _airHumidity.text = SadoDashBoardController.jsonData.sadodata.map.meteo.airHumidity.value;

        _airPressure.text = SadoDashBoardController.jsonData.sadodata.map.meteo.airPressure.value;

        _windSpeed.text = SadoDashBoardController.jsonData.sadodata.map.meteo.windSpeed.value;

        _windFromDirection.text = SadoDashBoardController.jsonData.sadodata.map.meteo.windFromDirection.value;

        _windSpeedGust.text = SadoDashBoardController.jsonData.sadodata.map.meteo.windSpeedGust.value;

        _windFromDirectionGust.text = SadoDashBoardController.jsonData.sadodata.map.meteo.windFromDirectionGust.value;

        _solarRadiation.text = SadoDashBoardController.jsonData.sadodata.map.meteo.solarRadiation.value;

        _solarRadiationPar.text = SadoDashBoardController.jsonData.sadodata.map.meteo.solarRadiationPar.value;

        _lastUDP.text = SadoDashBoardController.jsonData.sadodata.map.meteo.Date_Time.value;

    }
}
