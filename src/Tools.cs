using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mapbox.Unity.Map;
using Mapbox.Unity.Utilities;
using Mapbox.Utils;

/// <summary>
/// Empty script; BoundingBox returns a new empty list every time.
/// </summary>
public class Tools : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public List<Vector2[]> BoundingBox()
    {
        return new List<Vector2[]>();
    }
}
