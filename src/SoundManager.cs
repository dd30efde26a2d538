/*
 * Plays background music by alternating two clips and forwards sound effects to a Sound component.
 * Update restarts the music whenever the source has stopped, swapping between m_Music[0] and
 * m_Music[1], unless music is switched off or paused through PlayPause. PlayStatus switches music
 * on or off and saves the setting. Each effect method plays only when the saved sound setting is
 * on.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
   
    AudioSource m_Source;
  

    public AudioClip[] m_Music;
    public GameObject SoundGo;

    Sound m_Sound;
    bool m_PauseMusic;
    bool m_StopMusic;

	void Awake () 
    {
        gameObject.AddComponent<AudioSource>();
        m_Source = GetComponent<AudioSource>();
        // m_Music needs at least one clip here and two for the alternation in Update; SoundGo must
        // carry a Sound component.
        m_Source.clip = m_Music[0];
   
        m_Sound = SoundGo.GetComponent<Sound>();
    }

    void Start()
    {


    }

	void Update () 
    {
        if (Singleton<GameDataManager>.Instance.IsMusic)
        {
            // While m_StopMusic is set, Play is called every frame and the clip swap below is
            // skipped.
            if (m_StopMusic)
            {
                m_Source.Play();
                return;
            }

            // A source that stopped on its own, rather than through PlayPause, gets the other clip
            // and plays again; a clip that is neither of the two is replayed.
            if (m_Source.isPlaying == false && m_PauseMusic == false)
            {
                if (m_Source.clip == m_Music[0])
                {
                    m_Source.clip = m_Music[1];
                }
                else if (m_Source.clip == m_Music[1])
                {
                    m_Source.clip = m_Music[0];
                }

                m_Source.Play();
            }
        }
	}

    //播放背景音乐
    public void PlayMusic()
    {
        if (Singleton<GameDataManager>.Instance.IsMusic)
        {
          m_Source.Play();
        }
    }

    /// <summary>
    /// 暂停音乐
    /// </summary>
    /// <param name="status">暂停按钮：ture，否则：false</param>
    public void PlayPause(bool status)
    {
        // status false pauses only playing music and marks it paused. status true resumes only
        // music paused here, so a pause made by PlayStatus is not undone by PlayPause.
        if(m_Source.isPlaying && status == false)
        {
            m_Source.Pause();
            m_PauseMusic = true;
        }
        else if(status == true && m_PauseMusic)
        {
            m_Source.Play();
            m_PauseMusic = false;
        }
    }

    /// <summary>
    /// 音乐的开关
    /// </summary>
    /// <param name="status">开启：true，否则：false</param>
    public void PlayStatus(bool status)
    {
        if (status)
        {
            if (!m_Source.isPlaying)
            {               
                m_Source.Play();
                m_StopMusic = false;
            }
        }

        else
        {
            if (m_Source.isPlaying)
            {
                m_Source.Pause();
                m_StopMusic = true;
            }
        }

        // The setting is saved even when the source state did not change.
        Singleton<GameDataManager>.Instance.IsMusic = status;    
    }

    /********************************************音效部分***********************************************/
    //按钮播放
    public void PlayButtonEffect()
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayButtonEffect();
        }
    }
    //方块移动声音
    public void PlayJellyMove(Vector3 pos)
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayJellyMove(pos);
        }
    }
    //方块推动声音
    public void PlayJellyPush(Vector3 pos)
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayJellyPush(pos);
        }
    }

    //方块放大
    public void PlayGroundZoomIn()
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayGroundZoomIn();
        }
    }

    //方块缩小
    public void PlayGroundZoomOut()
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayGroundZoomOut();
        }
    }

    //掉落方块
    public void PlayJellyFall()
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayJellyFall();
        }
    }

    //回溯即点选第二个魔法物体
    public void PlayMagicSkip()
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayMagicSkip();
        }
    }

    //通关
    public void PlayVictory()
    {
        if (Singleton<GameDataManager>.Instance.IsSound)
        {
            m_Sound.PlayVictory();
        }
    }

    /// <summary>
    ///        5.19新增
    /// </summary>
    public void PlayAnimation()
    {
        // Unlike the effect methods above, this plays without checking the sound setting.
        m_Sound.PlayAnimation();
    }



}
