/*
 * Fades the parent's Image to transparent white once Transparent has been called, and can
 * deactivate the parent.
 */
using UnityEngine;

public class BeginingUI : MonoBehaviour {

    private bool m_Transparent = false;

	void Start () 
    {
	}
	
	void Update () {
        
	}

    void LateUpdate()
    {
        if (m_Transparent == true)
        {
            // Lerp by 0.5 moves halfway each frame, so alpha goes 1, 0.5, 0.25 and nears zero.
            transform.parent.GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(transform.parent.GetComponent<UnityEngine.UI.Image>().color, new Color(1f, 1, 1, 0.0f), 0.5f);

        }
        
    }

    /// <summary>
    /// Sets a flag only; the fade happens in LateUpdate.
    /// </summary>
    public void Transparent()
    {
        m_Transparent = true;
    }

    public void CloseActivity()
    {
        transform.parent.gameObject.SetActive(false);
    }


}
