using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A jelly, or a static cube that jellies stop against. m_Cell is the cell the cube stands on (or is
/// rolling to); every roll pushes the jelly's move onto m_Direction, zero when it stayed.
/// </summary>
public class CubeController : MonoBehaviour
{
    public string m_CubeTag = "Player";
    public bool m_IsStatic;

    [HideInInspector]
    public Vector3 m_Cell;
    [HideInInspector]
    public Stack<Vector3> m_Direction = new Stack<Vector3>();

    private float m_MoveTime = 0.15f;

    void Start()
    {
        m_Cell = transform.position;
        if (m_IsStatic)
        {
            CubeShowUpManager.Instance.RegisterStaticCube(this);
        }
        else
        {
            CubeShowUpManager.Instance.RegisterCube(this);
            HESingleton<BackSpace>.Instance.RegisterCube(this);
        }
        CubeManager.Instance.RegisterCube(this);
    }

    public bool IsMoving()
    {
        return transform.position != m_Cell;
    }

    public void Move(Vector3 dir)
    {
        m_Cell += dir;
        Tweener.MoveTo(gameObject, transform.position, m_Cell, m_MoveTime, 0, Tweener.TweenerEaseType.EaseInOutQuad);
    }

    public void DoResume()
    {
        if (m_Direction.Count == 0)
        {
            return;
        }
        Vector3 dir = m_Direction.Pop();
        if (dir != Vector3.zero)
        {
            Move(-dir);
        }
    }
}
