using UnityEngine;

/// <summary>
/// Holds per-tile grid and direction data set in the inspector or by other scripts; it has no
/// behaviour of its own.
/// </summary>
public class Tile : MonoBehaviour
{
	public int nCurrentX;
	public int nCurrentY;
	public int nGridPosition;
	public int nDirection;
	public GameObject LawnMowerObject;
	public GameObject PlayerObject;
	
	public void Awake(){}
	
	public void Start(){}
}
