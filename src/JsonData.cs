/*
 * Root object of the dashboard JSON reply, holding its SadoData and a Newtonsoft parse helper.
 */
using UnityEngine;
using Newtonsoft.Json;

public class JsonData
{

    public SadoData sadodata { get; set; }

    public JsonData()
    {
        sadodata = new SadoData();
    }
    public static JsonData CreateFromJSON(string jsonString)
    {
        return JsonConvert.DeserializeObject<JsonData>(jsonString);
    }
}
