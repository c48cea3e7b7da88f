// Stands in for 2D Toolkit 1.x's tk2dAnimatedSprite: a sprite that plays clips of its animation
// library. There is no library (no clip data), so a clip started by Play(name) runs for one frame:
// on the first Update of a later frame it ends, Playing turns false and animationCompleteDelegate,
// if set, is called with this sprite and the clip id (-1, as tk2d gives for a clip that is not in
// a library).
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    public AnimationCompleteDelegate animationCompleteDelegate;

    int mClipId = -1;
    bool mPlaying = false;
    int mPlayFrame = 0;

    public bool Playing
    {
        get { return mPlaying; }
    }

    public void Play(string name)
    {
        mClipId = -1;
        mPlaying = true;
        mPlayFrame = Time.frameCount;
    }

    void Update()
    {
        if (mPlaying && Time.frameCount > mPlayFrame)
        {
            mPlaying = false;
            if (animationCompleteDelegate != null)
            {
                animationCompleteDelegate(this, mClipId);
            }
        }
    }
}
