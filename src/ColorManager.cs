/*
 * A singleton that holds lists of button and button-background transforms. UpdateColor maps
 * "green" or "blue" to an AppConfig color and stores it in m_ButtonColor; any other string keeps
 * the previous value. The choice is made once per entry in m_ButtonList, so an empty list leaves
 * it unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : HESingleton<ColorManager> {

    public List<Transform> m_ButtonList;
    public List<Transform> m_ButtonBgList;
    private Color m_ButtonColor;
    private Color m_ButtonBgColor;
    private float damping = 0.1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    ///   修改按钮和按钮背景的颜色
    /// </summary>
    public void UpdateColor(string cStr)
    {
        foreach (Transform trans in m_ButtonList)
        {
            if (cStr == "green")
            {
                m_ButtonColor = AppConfig.BackGroundGreen;
            }
            else if (cStr == "blue")
            {
                m_ButtonColor = AppConfig.BackGroundBlue;
            }
        }
    }

}
