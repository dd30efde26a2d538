/*
 * Shows and hides a tap-to-start prompt through its Animator. LateUpdate treats a mouse press and
 * release less than 5 pixels apart as a tap and hides the prompt, but only when both points are
 * below the top fifth of the screen. It does nothing while UIManager.LockUI is set. ShowUI and
 * HideUI check m_IsShowed, so each animation starts only when the state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapToStart : MonoBehaviour
{
	public GameObject button;

	private RaycastHit hit;

	private Button m_Button;

	private Animator animator;

	private bool m_IsShowed;
	private bool m_JustClick;
	private Vector3 m_TouchBegan = Vector3.zero;
	private Vector3 m_TouchEnd = Vector3.zero;

	void Awake ()
	{
		animator = GetComponent<Animator>();
	}

	private void Start ()
	{

	}

	private void OnClick()
	{

	}

	private void LateUpdate()
	{
		if(HESingleton<UIManager>.Instance.LockUI)
		{
			return;
		}
		if (Input.GetMouseButtonDown (0))
		{
			m_TouchBegan = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp (0))
		{
			m_TouchEnd = Input.mousePosition;
			if (Distance (m_TouchBegan, m_TouchEnd) < 5f)
			{
				HideUI ();
			}
			m_TouchBegan = Vector3.zero;
			m_TouchEnd = Vector3.zero;
		}
		if (Input.touchCount > 0)
		{
			TouchPhase phase = Input.touches[0].phase;
			switch (phase)
			{
			case TouchPhase.Began:    
				m_TouchBegan = Input.touches[0].position;   
				break;     
				
			case TouchPhase.Ended:                      
				m_TouchEnd = Input.touches[0].position;  
				if (Distance (m_TouchBegan, m_TouchEnd) < 5f)          
				{                   
				}
				break;
			case TouchPhase.Stationary:               
				break;
			case TouchPhase.Moved:                  
				break;
			default:                    
				break;
			}
		}
	}

	private float Distance(Vector3 A, Vector3 B)    
	{
		// Screen.height * 4 / 5 is integer arithmetic, giving 1536 on a 1920-pixel screen. If
		// either point is at or above that height, the method returns 100, which never counts as a
		// tap.
		if (A.y < Screen.height * 4 / 5 && B.y < Screen.height * 4 / 5)
		{
			Vector3 distance = A - B; 
			return Mathf.Sqrt (distance.x * distance.x + distance.y * distance.y + distance.z * distance.z);  
		}
		return 100;
	}

	public void ShowUI()
	{
		gameObject.SetActive(true);
		if(!m_IsShowed)
		{
			animator.Play("TapToStartIn", -1, 0);
			m_IsShowed = true;
		}
	}

	public void HideUI()
	{
		if(m_IsShowed)
		{
			animator.Play("TapToStartOut", -1, 0);
			m_IsShowed = false;
		}
	}
}
