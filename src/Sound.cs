/*
 * Holds the game's sound clips and plays them. Most clips play through m_Source with PlayOneShot
 * at full volume, so overlapping sounds do not cut each other off. JellyMove and JellyPush use
 * AudioSource.PlayClipAtPoint, which plays at a world position through a temporary source. Start
 * replaces m_Source with the AudioSource on the same GameObject.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public AudioSource m_Source;
    /// <summary>
    /// Private but serialized, so this clip can only be assigned in the inspector.
    /// </summary>
    [SerializeField]
    private AudioClip animation;
    public AudioClip ClickButton;
    public AudioClip JellyMove;
    public AudioClip JellyPush;
    public AudioClip GroundZoomIn;
    public AudioClip GroundZoomOut;
    public AudioClip JellyFall;
    public AudioClip MagicSkip;
    public AudioClip Victory;
    // Use this for initialization
    void Start()
    {
        // This overwrites any inspector assignment; if the object has no AudioSource, m_Source
        // becomes null.
        m_Source = GetComponent<AudioSource>();
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    public void PlayAnimation()
    {
        m_Source.PlayOneShot(animation, 1);
    }

    public void PlayButtonEffect()
    {
        m_Source.PlayOneShot(ClickButton, 1);
    }

    public void PlayJellyMove(Vector3 pos)
    {
        // No m_Source is needed here; the clip plays once at pos.
        AudioSource.PlayClipAtPoint(JellyMove, pos);
    }

    public void PlayJellyPush(Vector3 pos)
    {
        AudioSource.PlayClipAtPoint(JellyPush, pos);
    }

    public void PlayGroundZoomIn()
    {
        m_Source.PlayOneShot(GroundZoomIn, 1);
    }

    public void PlayGroundZoomOut()
    {
        m_Source.PlayOneShot(GroundZoomOut, 1);
    }

    public void PlayJellyFall()
    {
        m_Source.PlayOneShot(JellyFall, 1);
    }

    public void PlayMagicSkip()
    {
        m_Source.PlayOneShot(MagicSkip, 1);
    }

    public void PlayVictory()
    {
        m_Source.PlayOneShot(Victory, 1);
    }
}
