/*
 * Steps through SpriteFrames on the attached Image at FPS frames per second, forward or backward.
 * Unlike the ping-pong mode of UISpriteAnimation, Yoyo here bounces at either end whether or not
 * Loop is set. Loop wraps around only when Yoyo is off, and with neither flag set playback stops
 * past the end. The play methods only set IsPlaying and Foward, and the restart-style ones also
 * show frame 0, so the end behaviour comes entirely from the Yoyo and Loop fields. Timing, the
 * per-frame sound and the frame callback work as in UISpriteAnimation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimationPro : MonoBehaviour
{
    public UISpriteAnimationPro()
    {
    }

    public void PlayBackward()
    {
        IsPlaying = true;
        Foward = false;
    }

    public void PlayReverse()
    {
        IsPlaying = true;
        Foward = false;
    }

    private void Awake()
    {
        mImage = GetComponent<Image>();
    }

    /// <summary>
    /// There is no bounds check. On an empty SpriteFrames list the reset methods throw, and GoToEnd
    /// and StopAtLastFrame ask for index -1.
    /// </summary>
    private void ShowFrame(int index)
    {
        if (mImage == null)
        {
            mImage = GetComponent<Image>();
        }
        mImage.sprite = SpriteFrames[index];
        if (mSetNativeSize)
        {
            mImage.SetNativeSize();
        }
        if (curDelegete != null)
        {
            this.curDelegete(index);
        }
    }

    public int FrameCount
    {
        get
        {
            return SpriteFrames.Count;
        }
    }

    public void GoToEnd()
    {
        mCurrentFrame = SpriteFrames.Count - 1;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public void Play()
    {
        IsPlaying = true;
        Foward = true;
    }

    public void Halt()
    {
        IsPlaying = false;
    }

    public int SpriteCount
    {
        get
        {
            return SpriteFrames.Count;
        }
    }

    public void Replay()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        Play();
    }

    public void SetTint(Color color)
    {
        if (mImage != null)
        {
            mImage.color = color;
        }
    }

    public void SetFrameSound(int frame, string soundName)
    {
        mSoundFrame = frame;
        mSoundName = soundName;
    }

    private void Update()
    {
        // Takes at most one step per call: leftover time past 1/FPS is dropped when the timer is
        // zeroed, and FPS 0 never advances. The sound check runs before the step.
        if (!IsPlaying || FrameCount == 0)
        {
            return;
        }
        mTimer += Time.deltaTime;
        if (mTimer > 1f / FPS)
        {
            mTimer = 0f;
            if (mCurrentFrame == mSoundFrame)
            {
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(mSoundName);
            }
            if (Foward)
            {
                mCurrentFrame++;
            }
            else
            {
                mCurrentFrame--;
            }
            if (mCurrentFrame >= FrameCount)
            {
                // Yoyo sets the direction outright instead of toggling it. With 4 frames, stepping
                // past 3 gives 4, which becomes 2 and turns backward, and a single frame clamps to
                // 0.
                if (Yoyo)
                {
                    mCurrentFrame = FrameCount - 2;
                    if (mCurrentFrame < 0)
                    {
                        mCurrentFrame = 0;
                    }
                    Foward = false;
                }
                else
                {
                    if (Loop)
                    {
                        mCurrentFrame = 0;
                    }
                    else
                    {
                        // Stopping skips ShowFrame and leaves mCurrentFrame one past the end, so
                        // Resume or Continue alone stops again on the next tick.
                        IsPlaying = false;
                        return;
                    }
                }
            }
            else if (mCurrentFrame < 0)
            {
                if (Yoyo)
                {
                    // Going backward past 0 gives 1 and turns forward, and a single frame clamps
                    // to index 0.
                    mCurrentFrame = 1;
                    if (mCurrentFrame >= FrameCount)
                    {
                        mCurrentFrame = FrameCount - 1;
                    }
                    Foward = true;
                }
                else
                {
                    if (Loop)
                    {
                        mCurrentFrame = FrameCount - 1;
                    }
                    else
                    {
                        IsPlaying = false;
                        return;
                    }
                }
            }
            ShowFrame(mCurrentFrame);
        }
    }

    public void SetColor(Color color)
    {
        if (mImage != null)
        {
            mImage.color = color;
        }
    }

    public void StopAtLastFrame()
    {
        mCurrentFrame = SpriteFrames.Count - 1;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public void PlayFromStart(bool setNativeSize = true)
    {
        // Shows frame 0 straight away and then lets Update go forward. AutoPlay is also set, but
        // Start reads it only once.
        mSetNativeSize = setNativeSize;
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }

    public void SetSoundFrame(int frame, string soundName)
    {
        mSoundFrame = frame;
        mSoundName = soundName;
    }

    public void PlayForward()
    {
        IsPlaying = true;
        Foward = true;
    }

    public void Restart()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        Play();
    }

    public void Resume()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void Pause()
    {
        IsPlaying = false;
    }

    private void Start()
    {
        // Play neither resets nor shows a frame, so until the first tick the Image keeps its
        // existing sprite.
        if (AutoPlay)
        {
            Play();
        }
        else
        {
            IsPlaying = false;
        }
    }

    public void ResetAndStop()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public void StartPlaying(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }

    public void Continue()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void Stop()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public float FPS = 5f;
    public bool Foward = true;
    public UISpriteAnimationPro.FrameDelegate curDelegete;
    private Image mImage;
    private int mCurrentFrame;
    private float mTimer;
    private int mSoundFrame = -1;
    private string mSoundName = string.Empty;
    private bool mSetNativeSize = true;
    public List<Sprite> SpriteFrames;
    public bool IsPlaying;
    public bool AutoPlay;
    public bool Loop;
    public bool Yoyo;

    public delegate void FrameDelegate(int frame);
}
