/*
 * Marks itself successful while a cube whose m_CubeTag matches its own is inside its trigger. It
 * registers with CubeShowUpManager in Start, and asks GameManager to check the game each time a
 * matching cube enters.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{	
    [HideInInspector]
    public bool m_Success;
    public string m_CubeTag = "Player";
    // Use this for initialization
    void Start ()
    {
        CubeShowUpManager.Instance.RegisterPoint(this);
    }

    void OnTriggerEnter(Collider collider)
    {
        // GetComponentInParent also finds the controller when the collider sits on a child object
        // of the cube.
        var cube = collider.transform.GetComponentInParent<CubeController>();
        if (cube != null && cube.m_CubeTag == m_CubeTag)
        {
            m_Success = true;
            GameManager.Instance.CheckGame();
        }
    }

    void OnTriggerExit(Collider collider)
    {
        // Only a cube of the matching tag leaving clears success.
        var cube = collider.transform.GetComponentInParent<CubeController>();
        if (cube != null && cube.m_CubeTag == m_CubeTag)
        {
            m_Success = false;
        }
    }
}
