/*
 * Holds one weather reading as SadoDataItem entries, one for each measured quantity plus a
 * timestamp, which the meteo panel reads by name through the value strings.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;


public class Meteo : MapElement
{
    public SadoDataItem waterTemperature { get; set; }

    public SadoDataItem airHumidity { get; set; }

    public SadoDataItem windSpeedGust { get; set; }

    public SadoDataItem windFromDirectionGust { get; set; }

    public SadoDataItem windSpeed { get; set; }

    public SadoDataItem windFromDirection { get; set; }

    public SadoDataItem airTemperature { get; set; }

    public SadoDataItem solarRadiation { get; set; }

    public SadoDataItem solarRadiationPar { get; set; }

    public SadoDataItem airPressure { get; set; }

    public SadoDataItem Date_Time { get; set; }
    public Meteo(float _waterTemperature, float _airHumidity, float _windSpeedGust, float _windFromDirectionGust, float _windSpeed, float _windFromDirection, float _airTemperature, float _solarRadiation, float _solarRadiationPar, float _airPressure, DateTime _dateTime)
    {
    }

    /// <summary>
    /// Creates an empty item for every property, so code reading .value never meets a null item in
    /// a default-built Meteo. The items' value strings themselves start unset until a reply fills
    /// them.
    /// </summary>
    public Meteo()
    {
        waterTemperature = new SadoDataItem();
        airHumidity = new SadoDataItem();
        windSpeedGust = new SadoDataItem();
        windFromDirectionGust = new SadoDataItem();
        windSpeed = new SadoDataItem();
        windFromDirection = new SadoDataItem();
        airTemperature = new SadoDataItem();
        solarRadiation = new SadoDataItem();
        solarRadiationPar = new SadoDataItem();
        airPressure = new SadoDataItem();
        Date_Time = new SadoDataItem();
    }
}
