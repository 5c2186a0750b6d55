using UnityEngine;

public class ScaleCurve : MonoBehaviour
{
    /// <summary>
    /// Loop period in seconds (2/3).
    /// </summary>
    public float duration = 0.6666666666666666666666666666666666f;
    public AnimationCurve curve;

    Vector3 _startScale;
    Vector3 _startPos;

    // Start is called before the first frame update
    void Start()
    {
        _startScale = transform.localScale;
        _startPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // t loops from 0 to 1 on global time. Time.time 1.0 with a 2/3 s duration gives t = 0.5.
        var t = Mathf.Repeat(Time.time, duration) / duration;
        transform.localScale = _startScale * curve.Evaluate(t);
        // Only the z position follows the curve; x and y stay at their start values.
        transform.localPosition = new Vector3(_startPos.x, _startPos.y, _startPos.z * curve.Evaluate(t));
    }
}
