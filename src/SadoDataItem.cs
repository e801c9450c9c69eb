/*
 * Holds one measured value as strings. OptIn limits Newtonsoft to the four properties marked
 * JsonProperty.
 */
using UnityEngine;

using Newtonsoft.Json;
[JsonObject(MemberSerialization.OptIn)]
public class SadoDataItem
{
    [JsonProperty]
    public string key { get; set; }
    [JsonProperty]
    public string vocURN { get; set; }
    [JsonProperty]

    public string value { get; set; }
    [JsonProperty]

    public string uom { get; set; }


}
