using UnityEngine;

/// <summary>
/// Toggles the ground shader object; it starts hidden regardless of its state in the scene.
/// </summary>
public class GroundShader : Singleton<GroundShader> {

    public GameObject shader;

	// Use this for initialization
	void Start () 
    {
        shader.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void ShowGroundShader()
    {
        shader.SetActive(true);
    }

    public void HideGroundShader()
    {
        shader.SetActive(false);
    }
}
