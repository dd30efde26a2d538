/*
 * Keeps a transform sliding along x so that it settles near a 100-unit grid, and lets callers jump
 * it by pages of levels. Awake caches the transform and a default position whose x is forced to
 * -405. InitPosition and CurrentLevelPosition offset from that default, while MoveLeft and
 * MoveRight shift the current x. LateUpdate then eases toward the nearest snap point every frame,
 * so each jump ends aligned.
 */
using UnityEngine;

public class Alignment : MonoBehaviour
{
    private bool m_changeStatus;
    private Transform m_Transform;
    private bool m_ShowStatus = true;
    private float m_PosY;
    private Vector3 m_DefaultPosition;
    void Awake()
    {
        m_Transform = transform;
        m_DefaultPosition = m_Transform.localPosition;
        // Only x is replaced here; y and z keep the values from the scene.
        m_DefaultPosition = new Vector3(-405f, m_DefaultPosition.y, m_DefaultPosition.z);
        m_PosY = m_Transform.localPosition.y;
    }

    void Start()
    {        
        
    }

    /// <summary>
    /// Each frame covers a Time.deltaTime*3 fraction of the distance to the snap target, with y
    /// held at the Awake value, so the motion slows as it nears the target.
    /// </summary>
    void LateUpdate()
    {
        //移动的过程中计算位置..
        m_Transform.localPosition = Vector3.Slerp(m_Transform.localPosition, new Vector3(BestLocalPositionX(), m_PosY, m_Transform.localPosition.z), Time.deltaTime * 3);
    }


    //计算大概是100的整数倍 附加一个偏移量
    private float BestLocalPositionX()
    {
        // Both parts truncate toward zero. For x = -1260, a is -12 and b is -60, which is not
        // above -57, so the target is -1307. For x = -1230, b is -30 and the target is -1207.
        int a = (int)(m_Transform.localPosition.x / 100);
        int b = (int)(m_Transform.localPosition.x) % 100;
        if (b > -57)
        {
            return a * 100 - 7;
        }
        return a * 100 - 107;
    }

    public void CurrentLevelPosition()
    {
        // Index 100 uses an offset of 8, and indices 8 to 99 use an offset of 7. Below 8 the
        // position is left alone. For index 12, posX is 500, so x becomes -405 - 500 = -905, and
        // LateUpdate then eases it to -907.
        if (Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 100)
        {
            float posX = 100*(Singleton<LevelManager>.Instance.GetCurrentLevelIndex() - 8);
            InitPosition(posX);
        }
        else if (Singleton<LevelManager>.Instance.GetCurrentLevelIndex() >= 8)
        {
            float posX = 100 * (Singleton<LevelManager>.Instance.GetCurrentLevelIndex() - 7);
            InitPosition(posX);
        }
        else
        {
            
        }
    }

    public void MoveLeft()
    {
        Vector3 vec = m_Transform.localPosition;
        // temp is the whole part of |x|/100 minus 4. Below 8, x rises by 100*temp, otherwise by
        // 800. For x = -1307, temp is 13 - 4 = 9, so x rises by 800 to -507.
        int temp = (int)(Mathf.Abs(vec.x / 100)) - 4;
        if(temp < 8){
            vec.x += 100* temp;            
        }else
        {
            vec.x += 800;
        }

        m_Transform.localPosition = vec;
    }

    public void MoveRight()
    {
        Vector3 vec = m_Transform.localPosition;
        // The same rule, measured from the level count. If AppConfig.GameLevelCount were 100 and x
        // were -507, temp would be 100 - 5 - 4 = 91, so x would drop by 800.
        int temp = AppConfig.GameLevelCount - (int)(Mathf.Abs(vec.x / 100)) - 4;
        if(temp < 8){
            vec.x -= 100* temp;            
        }else
        {
            vec.x -= 800;
        }
        m_Transform.localPosition = vec;
    }
    

    public void InitPosition(float posX)
    {
        Vector3 vec = new Vector3(posX, 0 , 0);
        // The offset is subtracted, so a larger posX moves the transform further toward negative
        // x.
        m_Transform.localPosition = m_DefaultPosition - vec;
    }

    public float GetLocalPositionX()
    {
        return m_Transform.localPosition.x;
    }
}
