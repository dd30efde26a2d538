using UnityEngine;

/// <summary>
/// The same singleton as Singleton&lt;T&gt;, under the name the platform-side managers use.
/// </summary>
public class HESingleton<T> : Singleton<T> where T : MonoBehaviour
{
}
