// Stand-in for NGUI's TweenAlpha: a UITweener that moves alpha from "from" to "to".
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float alpha = 1f;

    protected override void OnUpdate(float factor)
    {
        alpha = from + (to - from) * factor;
    }
}
