using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Moves wave along the line from s to e. no1 is a percentage, so 50 puts it halfway.
/// </summary>
public class Wavecircle : MonoBehaviour
{

    [Range(0f, 100f)]
    public float no1;

    public Transform wave;
    public Transform s, e;

    public Text theText;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdatePercent(no1);
    }

    void UpdatePercent(float f)
    {
        wave.position = s.position + (e.position - s.position) * f / 100;
        theText.text = Mathf.RoundToInt(f).ToString() + "%";
    }
}
