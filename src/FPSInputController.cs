using UnityEngine;

/// <summary>
/// The player's input switch and steady-aim allowance: GameManager blocks input while the info box
/// or a screen is up, and sets steadyAimTime in seconds for the level.
/// </summary>
public class FPSInputController : MonoBehaviour
{
	[HideInInspector]
	public bool blockInput;
	[HideInInspector]
	public float steadyAimTime;
}
