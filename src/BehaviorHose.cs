/*
 * Records a hose tile's grid cell from its position on wake and listens for player moves. While
 * the level is running and the mower is still, each move calls ReelIn, which is empty here and can
 * be overridden.
 */
using UnityEngine;

public class BehaviorHose : MonoBehaviour {
	public int nCurrentX;
	public int nCurrentY;
	public int nGridPosition;
	public int nDirection;
	
	public Transform tCut;
	
	public virtual void Awake() {
		nCurrentX = (int) transform.position.x;
		nCurrentY = (int) transform.position.y;
		
		nGridPosition = Functions.FindGridPosition(nCurrentX, nCurrentY);
	}
	
	public virtual void Start() {
		Messenger.instance.Listen("playerMoved", this);
	}
	
	public virtual void Update() {}
	
	public virtual void _PlayerMoved(MessagePlayerMoved msg) {
		if (GameData.nLevelComplete == -1) {
			if (Movement.bMoveMower)
				return;
			ReelIn();
		}
	}
	
	public virtual void ReelIn() {}
}
