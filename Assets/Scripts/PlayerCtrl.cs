using UnityEngine;

/// <summary>
/// The player on the object tagged "Player", which InGameUICtrl looks up. Its play is not part of
/// these scripts.
/// </summary>
public class PlayerCtrl : MonoBehaviour
{
}
