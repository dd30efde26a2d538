/*
 * Scrolls four background panels leftward in an endless loop. Start measures one panel's world
 * width from its corners and lines the other three up one width apart around the first. Update
 * then nudges every panel left each frame and moves any panel that reaches leftPos to just right
 * of the panel it follows in the cycle 4, 1, 2, 3. When IsItouch reports true, only the first
 * panel stays active and nothing moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundUI : MonoBehaviour {

    [SerializeField]
    private RectTransform background1;
    [SerializeField]
    private RectTransform background2;
    [SerializeField]
    private RectTransform background3;
    [SerializeField]
    private RectTransform background4;
    
    private Vector3 defaultPos = Vector3.zero;
    private Vector3 leftPos = Vector3.zero;
    private Vector3 rightPos = Vector3.zero;

    private float width;
    private float damp = 0.03f;
    private List<RectTransform> m_BgList;
    private float m_Timer = 0.5f;

    private bool m_Itouch;

    void Awake()
    {
        m_Itouch = IsItouch();
        m_BgList = new List<RectTransform>();
    }

	void Start () 
    {
        defaultPos = background1.position;
        Vector3[] temp = new Vector3[4];
        background1.GetWorldCorners(temp);
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 2 and 0
        // span one panel's world width.
        width = temp[2].x - temp[0].x;
        leftPos = new Vector3(-width * 2,defaultPos.y,defaultPos.z);
        rightPos = new Vector3(width,defaultPos.y,defaultPos.z);

        if (!m_Itouch)
        {
            background2.position = rightPos;
            background3.position = rightPos + new Vector3(width, 0, 0);
            // With width 100 and the first panel at x 0, the panels sit at 0, 100, 200 and -100.
            // The last is one width right of leftPos at -200.
            background4.position = leftPos + new Vector3(width, 0, 0 );

            m_BgList.Add(background1);
            m_BgList.Add(background2);
            m_BgList.Add(background3);
            m_BgList.Add(background4);
        }
        else
        {
            background2.gameObject.SetActive(false);
            background3.gameObject.SetActive(false);
            background4.gameObject.SetActive(false);
        }
        
	}
	
	void Update () 
    {
        if (m_Itouch)
            return;

        // If any panel has a different z, defaultPos takes the z of the last such panel, and the
        // next loop moves every panel onto that z.
        foreach(RectTransform rect in m_BgList)
        {
            if (rect.position.z != defaultPos.z)
            {
                defaultPos = new Vector3(defaultPos.x, defaultPos.y, rect.position.z);
            }
        }

        foreach (RectTransform rect in m_BgList)
        {
            rect.position = new Vector3(rect.position.x, rect.position.y, defaultPos.z) + new Vector3(-1, 0, 0) * damp;
        }

        
        
        // The checks run in order 1 to 4, so a panel that wraps reads its neighbour's position as
        // already updated in this frame.
        if (background1.position.x <= leftPos.x)
        {
            background1.position = new Vector3(background4.position.x + width, background1.position.y, background1.position.z);
        }

        if (background2.position.x <= leftPos.x)
        {
            background2.position = new Vector3(background1.position.x + width,background2.position.y,background2.position.z);
        }

        if (background3.position.x <= leftPos.x)
        {
            background3.position = new Vector3(background2.position.x + width,background3.position.y,background3.position.z);
        }

        if (background4.position.x <= leftPos.x)
        {
            background4.position = new Vector3(background3.position.x + width,background4.position.y,background4.position.z);
        }
	}

    private bool IsItouch()
    {
        return false;
    }
}
