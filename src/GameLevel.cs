/*
 * Sets up a level scene: Awake publishes the star rating, and Start registers the level, locks
 * input, resets cube show-up state and collects every CheckPoint in the scene. Start then staggers
 * the reveal with timed Invoke calls: ground scale and static cubes at 0.1s, the checkpoint list
 * handed to GameManager at 0.5s, points at 0.8s, and cubes at 1s, when loading is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameLevel : MonoBehaviour
{
	private Transform m_Transform;

	private List<CheckPoint> m_CheckPoints;

	private CheckPoint[] list;

	public float star;

	private void Awake()
	{
		// Doubling before the int cast keeps half-star values, so 1.5 becomes 3 and 1.2 becomes 2.
		Singleton<GameDataManager>.Instance.CurrentLevelStar = (int)(star * 2f);
	}

	private void Start()
	{
		m_Transform = transform;
		m_CheckPoints = new List<CheckPoint>();
		Singleton<LevelManager>.Instance.RegisterCurrentTransform(this);
		HESingleton<InputManager>.Instance.LockControls();
		CubeShowUpManager.Instance.ResetData();
		CameraController.Instance.ChangeBackGround();
		// This must follow the list creation above, or Add would hit a null list.
		GetCheckPoint();
		// Invoke finds these methods by name string, so renaming them stops the reveal without a
		// compile error.
		Invoke("InitCheckPoint", 0.5f);
		Invoke("ShowGroundAllScale", 0.1f);
		Invoke("ShowCheckPoint", 0.8f);
		Invoke("ShowCube", 1f);
		if (!GameManager.Instance.IsPlayAnswer)
		{
			HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.LevelUI);
		}
	}

	private void SetTargetCube()
	{
		GameObject target = GameObject.Find("Target");
		if (target != null)
		{
			CameraController.Instance.m_LookAtTransform = target.transform;
		}
	}

	private void InitCheckPoint()
	{
		GameManager.Instance.CheckPoints = m_CheckPoints;
	}

	private void ShowGroundAllScale()
	{
		Singleton<GroundManager>.Instance.ShowGroundAllScale();
		CubeShowUpManager.Instance.ShowStaticCube();
	}

	private void ShowCheckPoint()
	{
		CubeShowUpManager.Instance.ShowPoint();
	}

	private void ShowCube()
	{
		GameManager.Instance.IsLoading = false;
		CubeShowUpManager.Instance.ShowCube();
	}

	public void GetCheckPoint()
	{
		list = UnityEngine.Object.FindObjectsOfType(typeof(CheckPoint)) as CheckPoint[];
		for (int i = 0; i < list.Length; i++)
		{
			m_CheckPoints.Add(list[i]);
		}
	}
}
