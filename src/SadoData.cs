/*
 * Wraps the reply's map section, which is built by default with a Ship of code 29AH.
 */
using UnityEngine;

using Newtonsoft.Json;


public class SadoData
{
    public Map map { get; set; }

    public SadoData()
    {
        map = new Map(new Ship("29AH"));
    }
}
