/*
 * Base for the navigation and meteo sections, carrying a raw string.
 */
using UnityEngine;

public class MapElement
{
    public string raw { get; set; }
}
