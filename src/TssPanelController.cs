/*
 * Copies the TSS readings from the latest jsonData into six UI Text fields every frame. Start
 * finds the fields by path under SadoDataTss, and Update writes the value strings into them.
 */
using Mapbox.Map;
using Mapbox.Unity.Map;
using UnityEngine;
using UnityEngine.UI;

public class TssPanelController : MonoBehaviour
{
    private Text _salinity;
    private Text _temperature;
    private Text _fluor;
    private Text _conductivity;
    private Text _sigmaT;
    private Text _lastUDP;

    void Start()
    {
        // GameObject.Find with a path only returns active objects, so the SadoDataTss panel must
        // be active when Start runs.
        _salinity = GameObject.Find("SadoDataTss/Salinity/SalinityData").GetComponent<Text>();
        _temperature = GameObject.Find("SadoDataTss/Temperature/TemperatureData").GetComponent<Text>();
        _fluor = GameObject.Find("SadoDataTss/Fluor/FluorData").GetComponent<Text>();
        _conductivity = GameObject.Find("SadoDataTss/Conductivity/ConductivityData").GetComponent<Text>();
        _sigmaT = GameObject.Find("SadoDataTss/SigmaT/SigmaTData").GetComponent<Text>();
        _lastUDP = GameObject.Find("SadoDataTss/Last/LastUDP").GetComponent<Text>();
    }

    void Update()
    {
        // jsonData is set only when GetMethod receives a reply; until then the texts stay as they
        // are.
        if (SadoDashBoardController.jsonData == null)
            return;
        // Values are copied as strings without parsing, so they are shown in whatever format the
        // data uses.
        _salinity.text = SadoDashBoardController.jsonData.sadodata.map.tss.salinity.value;
        _temperature.text = SadoDashBoardController.jsonData.sadodata.map.tss.temperature.value;
        _fluor.text = SadoDashBoardController.jsonData.sadodata.map.tss.fluor.value;
        _conductivity.text = SadoDashBoardController.jsonData.sadodata.map.tss.conductivity.value;
        _sigmaT.text = SadoDashBoardController.jsonData.sadodata.map.tss.sigmaT.value;
        _lastUDP.text = SadoDashBoardController.jsonData.sadodata.map.tss.Date_Time.value;
    }
}
