using UnityEngine;

public class BeginingUI : MonoBehaviour {

    private bool m_Transparent = false;

	void Start () 
    {
	}
	
	void Update () {
        
	}

    void LateUpate()
    {
        if (m_Transparent == true)
        {
            // Color.Lerp returns a new colour; the Image keeps its colour because the result is
            // not assigned.
            Color.Lerp(transform.parent.GetComponent<UnityEngine.UI.Image>().color, new Color(1f, 1, 1, 0.0f), 0.5f);

        }
        
    }

    /// <summary>
    /// Sets a flag only; the fade is meant to happen in LateUpate.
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
