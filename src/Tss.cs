/*
 * Holds one set of TSS readings as SadoDataItem properties on a MapElement.
 */
using System;
using Mapbox.Unity.Map;
using Mapbox.Utils;

public class Tss : MapElement
{
    public SadoDataItem salinity { get; set; }
    public SadoDataItem temperature { get; set; }
    public SadoDataItem fluor { get; set; }
    public SadoDataItem conductivity { get; set; }
    public SadoDataItem sigmaT { get; set; }
    public SadoDataItem Date_Time { get; set; }

    public Tss(float _salinity, float _temperature, float _fluor, float _conductivity, float _sigmaT, DateTime dateTime)
    {

    }

    /// <summary>
    /// Gives every property a fresh SadoDataItem, so none of them starts as null.
    /// </summary>
    public Tss()
    {
        salinity = new SadoDataItem();
        temperature = new SadoDataItem();
        fluor = new SadoDataItem();
        conductivity = new SadoDataItem();
        sigmaT = new SadoDataItem();
        Date_Time = new SadoDataItem();
    }

}
