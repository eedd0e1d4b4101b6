using UnityEngine;

/// <summary>
/// An enemy kind; PlayerHP keeps a field of this type.
/// </summary>
public class Ninja : MonoBehaviour {
}
