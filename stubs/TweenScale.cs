// Small working replacement for the tweening add-on's TweenScale: scales its transform from 'from'
// to 'to' over 'duration' seconds of real time once played forward.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.one;
    public float duration = 0.3f;

    private float factor;
    private bool playing;

    public void PlayForward()
    {
        playing = true;
    }

    /// <summary>Stops and puts the scale back to 'from', so the next PlayForward starts over.</summary>
    public void ResetToBeginning()
    {
        playing = false;
        factor = 0f;
        transform.localScale = from;
    }

    private void Update()
    {
        if (!playing)
            return;
        factor = Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration);
        transform.localScale = Vector3.Lerp(from, to, factor);
        playing = factor < 1f;
    }
}
