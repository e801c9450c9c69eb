/*
 * Holds one navigation reading as SadoDataItem entries: position, velocity, depth, sog, cog, htd
 * and a timestamp.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;


public class Navigation : MapElement
{

    public SadoDataItem lat { get; set; }
    public SadoDataItem lon { get; set; }
    public SadoDataItem velocity { get; set; }
    public SadoDataItem depth { get; set; }
    public SadoDataItem sog { get; set; }
    public SadoDataItem cog { get; set; }
    public SadoDataItem htd { get; set; }
    public SadoDataItem Date_Time { get; set; }
    public Navigation(float _lat, float _lon, float _velocity, float _depth, float _sog, float _cog, float _htd, DateTime _dateTime)
    {
    }
    /// <summary>
    /// Fills every property with an empty item, so a default-built Navigation has no null entries.
    /// </summary>
    public Navigation()
    {
        lat = new SadoDataItem();
        lon = new SadoDataItem();
        velocity = new SadoDataItem();
        depth = new SadoDataItem();
        sog = new SadoDataItem();
        cog = new SadoDataItem();
        htd = new SadoDataItem();
        Date_Time = new SadoDataItem();
    }

}
