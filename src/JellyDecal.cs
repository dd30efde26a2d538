using UnityEngine;

public class JellyDecal : MonoBehaviour
{
}
