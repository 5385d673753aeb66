using UnityEngine;
using System.Collections;

/// <summary>
/// Holds per-tile grid and direction data set in the inspector or by other scripts; it has no
/// behaviour of its own, only the hooks a tile kind overrides.
/// </summary>
public class Tile : MonoBehaviour
{
	public int nCurrentX;
	public int nCurrentY;
	public int nGridPosition;
	public int nDirection;
	public GameObject LawnMowerObject;
	public GameObject PlayerObject;
	
	public virtual void Awake(){}
	
	public virtual void Start(){}
	
	public virtual void Update(){}
	
	public virtual IEnumerator _DropTiles(MessageDropTiles msg){ return null; }
	
	public virtual void _CutGrass(MessageCutGrass msg){}
	
	public virtual void _PlantSeed(){}
	
	public virtual void Axe(){}
	
	public virtual void Grass(){}
	
	public virtual void Gravel(){}
	
	public virtual void Key(){}
	
	public virtual void Seed(){}
	
	public virtual void OnClick(){}
}
