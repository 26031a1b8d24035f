/*
 * Shows a fading "Wave N" label. InIt must run first: it caches the text mesh, zeroes the timers
 * and alpha, and splits the given time into a delay before fading in and a hold before fading out.
 * Update then moves through FadeIn, Rest and FadeOut, raising or lowering alpha by frame time.
 */
using UnityEngine;

public class WaveIndicator : MonoBehaviour {

    public enum FadeState { FadeOut, FadeIn, Rest }

    private float displayProgress;
    private float displayTime = 4;

    private float delayTime;
    private float delayProgress;

    internal int waveCount = 1;

    private float fadeTime = 1;

    private tk2dTextMesh text;
    public FadeState fadeState = FadeState.FadeIn;

    public void InIt(float time, int waveCount)
    {
        text = GetComponent<tk2dTextMesh>();
        Reset();
        // During the delay and fade-in the previous wave number is shown, clamped to at least 1.
        // Rest switches the text to waveCount.
        UpdateText(waveCount - 1);
        // Example: time 10 gives displayTime 4 and delayTime 3.5. The label waits 3.5 s, fades in
        // over about 1 s, then holds for 4 s.
        displayTime = time / 2 - fadeTime;
        delayTime = time / 2 - (fadeTime + 0.5f);
        this.waveCount = waveCount;
    }

    private void Update()
    {
        switch (fadeState)
        {
            case FadeState.FadeIn:
                delayProgress += Time.deltaTime;
                if (delayProgress > delayTime)
                {
                    if (FadeText(false))
                    {
                        fadeState = FadeState.Rest;
                    }
                }
                break;
            case FadeState.Rest:
                displayProgress += Time.deltaTime;
                if (displayProgress > displayTime)
                {
                    fadeState = FadeState.FadeOut;
                }
                UpdateText(waveCount);
                break;
            case FadeState.FadeOut:
                // The return value is ignored here, so this state keeps lowering alpha every frame
                // until fadeState is changed elsewhere.
                FadeText(true);
                break;
        }
    }

    public bool FadeText(bool fade)
    {
        bool finished = false;
        Color color = text.color;

        if (fade)
        {
            color.a -= Time.deltaTime;
        }
        else
        {
            color.a += Time.deltaTime;
        }

        text.color = color;
        text.Commit();

        if (fade)
        {
            if (color.a <= 0)
            {
                finished = true;
            }
        }
        else
        {
            if (color.a >= 1)
            {
                finished = true;
            }
        }
        return finished;
    }

    public void UpdateText(int count)
    {
        // Counts of zero or below display as 1, so InIt with waveCount 1 shows 1 rather than 0.
        if (count <= 0)
        {
            count = 1;
        }
        string wave = "Wave";
        text.text = wave + "\n" + count;
        text.Commit();

    }

    private void Reset()
    {
        displayProgress = 0;
        delayProgress = 0;
        Color tempColor = text.color;
        // Only alpha is cleared, and the colour's RGB is kept.
        tempColor.a = 0;
        text.color = tempColor;
        text.Commit();
    }
}
