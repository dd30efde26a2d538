/*
 * Holds inspector-assigned level transforms and a recursive in-place quicksort that orders a
 * Transform array by the integer after the first underscore in each name, so GameLevel_2 sorts
 * before GameLevel_10.
 */
using UnityEngine;
using System.Collections.Generic;

public class Test : MonoBehaviour
{
   public List<Transform> m_LevelList;
   public Transform[] m_LevelArray;

	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
       
	}

    /// <summary>
    /// The pivot is the first element; each partition pass fills the hole from the right, then from
    /// the left, until the cursors meet.
    /// </summary>
    void QSort(Transform[] a, int low, int high)
    {
        if (low >= high)
        {
            return;
        }

        int first = low;
        int last = high;
        Transform key = a[first];

        while (first < last)
        {
            while (first < last && NameToInt(a[last]) >= NameToInt(key))
            {
                --last;
            }

            a[first] = a[last];

            while (first < last && NameToInt(a[first]) <= NameToInt(key))
            {
                ++first;
            }

            a[last] = a[first];

        }

        a[first] = key;
        QSort(a, low, first-1);
        QSort(a, first+1, high);
    }

    int NameToInt(Transform t)
    {

        string[] result = t.name.Split(new char[1] { '_' });
        return int.Parse(result[1]);
    }
}
