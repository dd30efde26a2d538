/*
 * Exposes the most recently awakened instance through a static field; nothing else runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordingVideo : MonoBehaviour
{
	public static RecordingVideo Instance;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
