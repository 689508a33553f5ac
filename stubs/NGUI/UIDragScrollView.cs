// Stand-in for NGUI's UIDragScrollView (own code, written from the game's calls).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
