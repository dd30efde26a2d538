/*
 * Records moves as a semicolon-separated string of direction letters and can undo the newest one.
 * StoreData appends a ";#" terminator, writes the string to test.csv in the working directory,
 * then resets the record.
 */
using System;
using System.IO;
using UnityEngine;

public class OperationToExcel : HESingleton<OperationToExcel>
{
	private string m_Data;

	/// <summary>
	/// True while no letter is stored, so the first letter goes in without a leading separator.
	/// </summary>
	private bool m_FirstChar = true;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void StoreData()
	{
		FileStream file = new FileStream("test.csv", FileMode.Create, FileAccess.ReadWrite);
		StreamWriter writer = new StreamWriter(file);
		m_Data += ";#";
		if (m_Data != null)
		{
			writer.WriteLine(m_Data);
		}
		writer.Close();
		Debug.Log("store data ok!");
		ClearData();
	}

	public void StoreOperation(Vector3 dir)
	{
		string text = VectorToChar(dir);
		// Any vector that is not one of the four axis directions maps to "#" and is not recorded.
		if (text == "U" || text == "R" || text == "L" || text == "D")
		{
			if (m_FirstChar)
			{
				m_Data += text;
				m_FirstChar = false;
			}
			else
			{
				m_Data = m_Data + ";" + text;
			}
		}
	}

	/// <summary>
	/// Unity's Vector3 equality is approximate, so tiny float drift still matches these unit
	/// vectors.
	/// </summary>
	public string VectorToChar(Vector3 dir)
	{
		if (dir == new Vector3(1f, 0f, 0f))
		{
			return "R";
		}
		if (dir == new Vector3(-1f, 0f, 0f))
		{
			return "L";
		}
		if (dir == new Vector3(0f, 0f, 1f))
		{
			return "U";
		}
		if (dir == new Vector3(0f, 0f, -1f))
		{
			return "D";
		}
		return "#";
	}

	public void ResumeOneStep()
	{
		if (m_Data != null && m_Data.Length > 1)
		{
			// Splitting and rejoining all but the last element drops the newest move: "U;R;L"
			// becomes "U;R".
			string[] array = m_Data.Split(';');
			m_Data = array[0];
			for (int i = 1; i < array.Length - 1; i++)
			{
				m_Data = m_Data + ";" + array[i];
			}
		}
		else
		{
			m_Data = string.Empty;
			m_FirstChar = true;
		}
	}

	public void ClearData()
	{
		m_Data = string.Empty;
		m_FirstChar = true;
	}
}
