using UnityEngine;

public class Target : MonoBehaviour {
    
    private Transform m_Transform;

	// Use this for initialization
	void Start () {
        m_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // This pins the object to y = 0 every frame and keeps x and z.
        if (m_Transform.position.y != 0)
            m_Transform.position = new Vector3(m_Transform.position.x, 0, m_Transform.position.z);
	}
}
