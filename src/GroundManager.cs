/*
 * Builds and animates the tiled floor for each level. CreateBackGround picks a small 8x12 or a big
 * 12x16 grid from the level index, shows the matching arena instance, and spawns floor cubes at
 * zero scale into m_GroundList. It rebuilds only when the grid size changes from the last call.
 * ShowGroundAllScale then tweens those cubes up to full size, and the two hide methods tween or
 * snap them back to zero, so they always act on whatever CreateBackGround built last.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundManager : Singleton<GroundManager>
{

	public enum GroundLoadType
	{
		AllScale,
		Progressive
	}

	/// <summary>
	/// CreateBackGround reads index 0 as the small arena, 1 as big and 2 as double, so this array
	/// needs at least three entries.
	/// </summary>
	public Transform[] m_Arena;

	private Transform m_GroundCell1;

	private Transform m_GroundCell2;

	private Transform m_GroundCell3;

	private Transform m_GroundCell4;

	private Transform m_GroundCell5;

	private Transform m_GroundCell6;

	private int m_WidthBig = 12;

	private int m_HeightBig = 16;

	private int m_WidthSmall = 8;

	private int m_HeightSmall = 12;

	/// <summary>
	/// These flags record which grid size is currently built, so a later level of the same size
	/// keeps its existing cubes.
	/// </summary>
	bool m_LastBig;

	bool m_LastSmall;

	bool m_LastDouble;

	/// <summary>
	/// Holds every spawned floor cube. DestroyArena empties it, and the show and hide methods
	/// iterate it.
	/// </summary>
	List<Transform> m_GroundList;

	Transform m_BigArena;

	Transform m_SmallArena;
	
	Transform m_DoubleArena;

	private bool m_FirstArena = true;

	void Awake ()
	{
		m_GroundCell1 = Resources.Load<Transform> ("GroundCube/GroundCube1");
		m_GroundCell2 = Resources.Load<Transform> ("GroundCube/GroundCube2");
		m_GroundCell3 = Resources.Load<Transform> ("GroundCube/GroundCube3");
		m_GroundCell4 = Resources.Load<Transform> ("GroundCube/GroundCube4");
		m_GroundCell5 = Resources.Load<Transform> ("GroundCube/GroundCube5");
		m_GroundCell6 = Resources.Load<Transform> ("GroundCube/GroundCube6");
		
		m_GroundList = new List<Transform> ();
	}

	public void CreateBackGround (int levelIndex)
	{
		// The three arena instances are created only on the first call and are afterwards just
		// toggled active or inactive.
		if (m_FirstArena)
        {
			m_SmallArena = Instantiate(m_Arena[0], Vector3.zero, Quaternion.identity) as Transform;
			m_BigArena = Instantiate(m_Arena[1], Vector3.zero, Quaternion.identity) as Transform;
			m_DoubleArena = Instantiate(m_Arena[2], Vector3.zero, Quaternion.identity) as Transform;

			m_SmallArena.gameObject.SetActive(false);
			m_BigArena.gameObject.SetActive(false);
			m_DoubleArena.gameObject.SetActive(false);

			m_FirstArena = false;
        }
		
		// For example, levels 1 to 8, 21 and 41 take the small grid, while level 9 or 22 takes the
		// big one.
		if (levelIndex <= 8 || levelIndex == 21 || levelIndex == 41) {
			if (!m_LastSmall) {
				m_SmallArena.gameObject.SetActive(true);
				m_BigArena.gameObject.SetActive(false);
				m_DoubleArena.gameObject.SetActive(false);
				// Old cubes are destroyed only here, when switching to the other size.
				DestroyArena ();
				for (int w = 0; w < m_WidthSmall; w++) {
					for (int h = 0; h < m_HeightSmall; h++) {
						
						// Example: h running 0 to 11 gives x from -5.5 to 5.5, and w running 0 to
						// 7 gives z from -3.5 to 3.5, so the grid is centred on the origin.
						Vector3 pos = new Vector3 (-5.5f + h, -0.5f, -3.5f + w);
						
						Transform cubeTemp;

						float rotatex = 0;
						
						// The four corners each get their own prefab and yaw. Interior and edge
						// cells alternate by the parity of w+h to form a checkerboard.
						if (w == 0 && h == 0) {
							cubeTemp = Instantiate (m_GroundCell3, pos, Quaternion.identity) as Transform;
							rotatex = -90;
						} else if (w == m_WidthSmall - 1 && h == 0) {
							cubeTemp = Instantiate (m_GroundCell4, pos, Quaternion.identity) as Transform;
						} else if (w == m_WidthSmall - 1 && h == m_HeightSmall - 1) {
							cubeTemp = Instantiate (m_GroundCell5, pos, Quaternion.identity) as Transform;
							rotatex = 90;
						} else if (w == 0 && h == m_HeightSmall - 1) {
							cubeTemp = Instantiate (m_GroundCell6, pos, Quaternion.identity) as Transform;
							rotatex = 180;
						} else {
							if ((w + h) % 2 == 0) {
								cubeTemp = Instantiate (m_GroundCell2, pos, Quaternion.identity) as Transform;
							} else {
								cubeTemp = Instantiate (m_GroundCell1, pos, Quaternion.identity) as Transform;
							}
						}

						// Every cube gets the same -90 X rotation, and corners add their yaw from
						// rotatex.
						cubeTemp.localEulerAngles = new Vector3 (-90, rotatex, 0);

						// Cubes start invisible so that ShowGroundAllScale can grow them into
						// view.
						cubeTemp.localScale = Vector3.zero;
						cubeTemp.transform.SetParent (transform);
						m_GroundList.Add (cubeTemp);
						
					}
				}
				
				m_LastSmall = true;
				m_LastBig = false;
				m_LastDouble = false;
			}
			
		} else {
			if (!m_LastBig) {
				m_SmallArena.gameObject.SetActive(false);
				m_DoubleArena.gameObject.SetActive(false);
				m_BigArena.gameObject.SetActive(true);
				DestroyArena ();
				for (int w = 0; w < m_WidthBig; w++) {
					for (int h = 0; h < m_HeightBig; h++) {
						
						// Example: h running 0 to 15 gives x from -7.5 to 7.5, and w running 0 to
						// 11 gives z from -5.5 to 5.5.
						Vector3 pos = new Vector3 (-7.5f + h, -0.5f, -5.5f + w);

						Transform cubeTemp;

						float rotatex = 0;
						
						if (w == 0 && h == 0) {
							cubeTemp = Instantiate (m_GroundCell3, pos, Quaternion.identity) as Transform;
							rotatex = -90;
						} else if (w == m_WidthBig - 1 && h == 0) {
							cubeTemp = Instantiate (m_GroundCell4, pos, Quaternion.identity) as Transform;
						} else if (w == m_WidthBig - 1 && h == m_HeightBig - 1) {
							cubeTemp = Instantiate (m_GroundCell5, pos, Quaternion.identity) as Transform;
							rotatex = 90;
						} else if (w == 0 && h == m_HeightBig - 1) {
							cubeTemp = Instantiate (m_GroundCell6, pos, Quaternion.identity) as Transform;
							rotatex = 180;
						} else {
							if ((w + h) % 2 == 0) {
								cubeTemp = Instantiate (m_GroundCell2, pos, Quaternion.identity) as Transform;
							} else {
								cubeTemp = Instantiate (m_GroundCell1, pos, Quaternion.identity) as Transform;
							}
						}
						cubeTemp.localEulerAngles = new Vector3 (-90, rotatex, 0);
						cubeTemp.localScale = Vector3.zero;
						cubeTemp.transform.SetParent (transform);
						m_GroundList.Add (cubeTemp);
					}
				}
				
				m_LastBig = true;
				m_LastSmall = false;
				m_LastDouble = false;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Unity's Destroy removes objects at the end of the frame, but the list is cleared
	/// immediately, so no destroyed cube is iterated again.
	/// </summary>
	void DestroyArena ()
	{
		foreach (Transform cube in m_GroundList) {
			GameObject.Destroy (cube.gameObject);
		}
		m_GroundList.Clear ();
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	


	
	public void ShowGroundAllScale ()
	{
		Singleton<SoundManager>.Instance.PlayGroundZoomIn ();
		Vector3 targetScale = new Vector3 (1, 1, 1);

		foreach (Transform tran in m_GroundList) {
			Transform tt = tran;
			// Each cube grows from zero to unit scale over one second. On completion, x and y are
			// set to 1.01.
			Tweener.ScaleTo (tran.gameObject, Vector3.zero, targetScale, 1f, 0, Tweener.TweenerEaseType.EaseInOutQuad, () => {
				tt.localScale = new Vector3 (1.01f, 1.01f, 1);

				tt.GetComponentInChildren<Transform> ().localScale = targetScale;
			});

		}

	}
	
	public void HideGroundAllScale ()
	{
		// While choosing a level, the sound is skipped and cubes snap straight to zero instead of
		// tweening.
		if (!HESingleton<UIManager>.Instance.m_ChooseLevel) {
			Singleton<SoundManager>.Instance.PlayGroundZoomOut ();
		}
        CubeShowUpManager.Instance.HideCube();
		foreach (Transform tran in m_GroundList) {
			if (!HESingleton<UIManager>.Instance.m_ChooseLevel) {
				Tweener.ScaleTo (tran.gameObject, tran.transform.localScale, Vector3.zero, 1f, 0, Tweener.TweenerEaseType.EaseInOutQuad, null);
			} else {
				tran.transform.localScale = Vector3.zero;
			}
			
		}

	}

	/// <summary>
	/// Unlike HideGroundAllScale, this method always tweens, ignores m_ChooseLevel, and plays no
	/// sound.
	/// </summary>
	public void HideGroundForPurchase ()
	{
		foreach (Transform tran in m_GroundList) {
			Tweener.ScaleTo (tran.gameObject, tran.transform.localScale, Vector3.zero, 1f, 0, Tweener.TweenerEaseType.EaseInOutQuad, null);
			
		}
	}
}
