/*
 * Groups one reply's time, ship, navigation, tss and meteo sections. The constructor gives each
 * section an empty object and sets time to the local long date.
 */
using System;
using UnityEngine;

public class Map
{

    public string time { get; set; }
    public Ship ship { get; set; }
    public Navigation navigation { get; set; }
    public Tss tss { get; set; }
    public Meteo meteo { get; set; }

    public Map(Ship _ship)
    {
        ship = _ship;
        navigation = new Navigation();
        meteo = new Meteo();
        tss = new Tss();
        time = DateTime.Now.ToLongDateString();
    }

}
