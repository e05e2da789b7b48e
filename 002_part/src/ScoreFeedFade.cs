/*
 * Fades the SpriteText on this object from opaque to transparent. Init sets alpha to 1 and arms
 * the fade, and Update lowers alpha each frame until it reaches zero, then stops. Awake and
 * ResetFeed both restart the fade with a one-second duration.
 */
using UnityEngine;

public class ScoreFeedFade : MonoBehaviour {
    private float scrollDuration;
    private bool isInit;
    private float currentAlpha;

    public ScoreFeedFade()
    {
        // Awake calls Init(1f), so this value is replaced before any Update runs.
        this.scrollDuration = 1.5f;
    }

    public virtual void Awake()
    {
        this.Init(1f);
    }
    public virtual void Init(float useDura)
    {
        this.currentAlpha = 1;
        Color colour = ((SpriteText)this.GetComponent(typeof(SpriteText))).Color;
        colour.a = 1;
        ((SpriteText)this.GetComponent(typeof(SpriteText))).Color = colour;
        this.scrollDuration = useDura;
        this.isInit = true;
    }
    public virtual void Update()
    {
        if (this.isInit)
        {
            if (!(this.currentAlpha <= 0))
            {
                // Each frame removes the fraction of the duration that has elapsed: with a
                // duration of 1 and deltaTime of 0.02, the fade takes about 50 frames.
                this.currentAlpha -= Time.deltaTime / this.scrollDuration;
                Color colour = ((SpriteText)this.GetComponent(typeof(SpriteText))).Color;
                colour.a = this.currentAlpha;
                ((SpriteText)this.GetComponent(typeof(SpriteText))).Color = colour;
            }
            else
            {
                this.isInit = false;
            }
        }
    }
    public virtual void ResetFeed()
    {
        this.Init(1f);
    }
    public virtual void Main()
    {
    }
}
