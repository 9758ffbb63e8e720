/*
 * Plays SpriteFrames on the attached Image at FPS frames per second, stepping forward or backward,
 * with optional looping or ping-pong. The control methods only set IsPlaying, Foward and
 * startToEndToStart, and the restart-style ones also show frame 0 at once. Update advances
 * mCurrentFrame when enough time has gathered and displays it through ShowFrame. ShowFrame resizes
 * the Image to native size when asked and reports the index to curDelegete. A sound set with
 * SetSoundFrame plays on the tick that finds that frame current. Several public methods have
 * identical bodies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimation : MonoBehaviour
{
    public UISpriteAnimation()
    {
    }

    public void ResetAndStop()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public void PlayForward()
    {
        IsPlaying = true;
        Foward = true;
        startToEndToStart = false;
    }

    private void Awake()
    {
        mImage = GetComponent<Image>();
    }

    public int FrameCount
    {
        get
        {
            return SpriteFrames.Count;
        }
    }

    public void SetColor(Color color)
    {
        if (mImage != null)
        {
            mImage.color = color;
        }
    }

    public void Play()
    {
        IsPlaying = true;
        Foward = true;
        startToEndToStart = false;
    }

    public void Restart()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        Play();
    }

    public void PlayPingPong(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
    }

    public void StartPlaying(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    public void PlayBackward()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }

    public void Resume()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void SetSoundFrame(int frame, string soundName)
    {
        mSoundFrame = frame;
        mSoundName = soundName;
    }

    public void Stop()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public int SpriteCount
    {
        get
        {
            return SpriteFrames.Count;
        }
    }

    public void StopAtLastFrame()
    {
        mCurrentFrame = SpriteFrames.Count - 1;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    /// <summary>
    /// Shows the sprite at index without checking FrameCount, so Stop, Restart and the other reset
    /// methods throw on an empty SpriteFrames list, and StopAtLastFrame and GoToEnd ask for index
    /// -1.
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
            curDelegete(index);
        }
    }

    private void Update()
    {
        // Advances at most one frame per call. The timer is zeroed rather than reduced, so time
        // beyond 1/FPS is dropped, and with FPS 0 the limit is infinite and nothing advances. At
        // FPS 5 a frame changes once more than 0.2 seconds have gathered.
        if (!IsPlaying || FrameCount == 0)
        {
            return;
        }
        mTimer += Time.deltaTime;
        if (mTimer > 1f / FPS)
        {
            mTimer = 0f;
            // The sound check runs before the step, so the sound plays as playback leaves
            // mSoundFrame. The default -1 never matches, because out-of-range values are corrected
            // before the next tick.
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
                if (Loop)
                {
                    // Ping-pong applies only when Loop is also set, which PlayPingPong does not
                    // do. With 5 frames, stepping past 4 gives 5, which becomes 3 and turns back,
                    // so the end frame is not shown twice. A single frame clamps to 0.
                    if (startToEndToStart)
                    {
                        mCurrentFrame = FrameCount - 2;
                        if (mCurrentFrame < 0)
                        {
                            mCurrentFrame = 0;
                        }
                        Foward = !Foward;
                    }
                    else
                    {
                        mCurrentFrame = 0;
                    }
                }
                else
                {
                    // Stopping here skips ShowFrame, so the last frame stays visible while
                    // mCurrentFrame is left one past the end. Resume then stops again on the next
                    // tick until a method resets the frame.
                    IsPlaying = false;
                    return;
                }
            }
            else if (mCurrentFrame < 0)
            {
                if (Loop)
                {
                    if (startToEndToStart)
                    {
                        // Going backward past 0 in ping-pong gives 1 and turns forward, and a
                        // single frame clamps to 0.
                        mCurrentFrame = 1;
                        if (mCurrentFrame >= FrameCount)
                        {
                            mCurrentFrame = FrameCount - 1;
                        }
                        Foward = !Foward;
                    }
                    else
                    {
                        mCurrentFrame = FrameCount - 1;
                    }
                }
                else
                {
                    IsPlaying = false;
                    return;
                }
            }
            ShowFrame(mCurrentFrame);
        }
    }

    public void PlayReverse()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }

    private void Start()
    {
        // Play shows no frame, so the Image keeps its current sprite until the first tick shows
        // frame 1.
        if (AutoPlay)
        {
            Play();
        }
        else
        {
            IsPlaying = false;
        }
    }

    public void PlayPingPongFromStart(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
    }

    public void Replay()
    {
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        Play();
    }

    public void PlayFromStart(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mCurrentFrame = 0;
        ShowFrame(mCurrentFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    public void Halt()
    {
        IsPlaying = false;
    }

    public void Continue()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void SetFrameSound(int frame, string soundName)
    {
        mSoundFrame = frame;
        mSoundName = soundName;
    }

    public void GoToEnd()
    {
        mCurrentFrame = SpriteFrames.Count - 1;
        ShowFrame(mCurrentFrame);
        IsPlaying = false;
    }

    public void Pause()
    {
        IsPlaying = false;
    }

    public void SetTint(Color color)
    {
        if (mImage != null)
        {
            mImage.color = color;
        }
    }

    public float FPS = 5f;
    public bool Foward = true;
    public UISpriteAnimation.FrameDelegate curDelegete;
    private Image mImage;
    private int mCurrentFrame;
    private float mTimer;
    private int mSoundFrame = -1;
    private string mSoundName = string.Empty;
    private bool mSetNativeSize = true;
    public List<Sprite> SpriteFrames;
    public bool IsPlaying;
    public bool startToEndToStart;
    public bool AutoPlay;
    public bool Loop;

    public delegate void FrameDelegate(int frame);
}
