using UnityEngine;

/// <summary>
/// The main camera: moves between its default place over the arena and the pulled-back views behind the
/// panels, and takes the background colour of the current band of 30 levels.
/// </summary>
public class CameraController : Singleton<CameraController>
{
    public enum MoveType
    {
        Default,
        MoveLeft,
        MoveUp,
        PullUp,
    }

    [HideInInspector]
    public Transform m_LookAtTransform;

    private bool m_Moving;
    private float m_MoveTime = 0.5f;

    public bool IsInAbbreviatedWorld
    {
        // Exact comparison with the default position, so this is true during any tween and
        // wherever the camera rests elsewhere.
        get { return m_Moving || transform.position != AppConfig.CameraDefaultPosition; }
    }

    public void SwitchAbbreviatedWorld(MoveType type)
    {
        // PullUp, like any type not handled below, keeps this position unchanged.
        Vector3 target = AppConfig.CameraSwitchAbbreviatedWorldSingle;
        if (type == MoveType.Default)
        {
            target = AppConfig.CameraDefaultPosition;
        }
        else if (type == MoveType.MoveLeft)
        {
            target += new Vector3(AppConfig.CameraSwitchAbbreviatedLeft, 0, 0);
        }
        else if (type == MoveType.MoveUp)
        {
            target += new Vector3(0, 0, AppConfig.CameraSwitchAbbreviatedUp);
        }
        // Cleared only in the tween's completion callback.
        m_Moving = true;
        Tweener.MoveTo(gameObject, transform.position, target, m_MoveTime, 0, Tweener.TweenerEaseType.EaseInOutQuad, delegate()
        {
            m_Moving = false;
        });
    }

    public void ChangeBackGround()
    {
        Color[] colors = { AppConfig.BackGroundGreen, AppConfig.BackGroundRed, AppConfig.BackGroundPurple, AppConfig.BackGroundBlue };
        // Integer division: levels 1 to 30 give band 0 (green), 31 to 60 band 1, and 61 band 2;
        // from level 121 the band is clamped to the last colour.
        int band = (Singleton<LevelManager>.Instance.GetCurrentLevelIndex() - 1) / 30;
        GetComponent<Camera>().backgroundColor = colors[band < colors.Length ? band : colors.Length - 1];
    }
}
