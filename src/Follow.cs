/*
 * Moves the mower sprite across an isometric grid. The grid index and facing are static, so every
 * instance shares one position. Move messages turn a grid-index step into a screen offset and a
 * draw layer.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	public int nSize;
	public int[] nDirectionalValue;
	public static int nGridPosition;
	public static int nCurrentX;
	public static int nCurrentY;
	public static int nFacingDirection = 1;
	
	public Follow () {
		nSize = GameData.nSize;
		// Step values are fixed from GameData.nSize at construction, ordered up, right, down, left
		// by their screen offsets.
		nDirectionalValue = new int[] {-2 * nSize, 2, 2 * nSize, -2};
	}
	
	public virtual void Awake() {
		nCurrentX = (int) transform.position.x;
		nCurrentY = (int) transform.position.y;
		
		nGridPosition = Functions.FindGridPosition(nCurrentX, nCurrentY);
	}
	
	public virtual void Start() {
		Messenger.instance.Listen("playerMoved", this);
		Messenger.instance.Listen("moveMower", this);
		Messenger.instance.Listen("showLawnmower", this);
	}
	
	public virtual void Update() {}
	
	public virtual void _PlayerMoved(MessagePlayerMoved msg) {
		if (GameData.nLevelComplete == -1 && msg.nGridPosition == nGridPosition)
			nFacingDirection = Movement.nFacingDirection;
	}
	
	public virtual void _MoveMower(MessageMoveMower msg) {
		int size = GameData.nIsoGridSize;
		int directionalValueX = 0;
		int directionalValueY = 0;
		nFacingDirection = msg.nDirection;
		
		if (msg.nDirection == nDirectionalValue[0]) {
			directionalValueX = 2;
			directionalValueY = 1;
		} else if (msg.nDirection == nDirectionalValue[1]) {
			directionalValueX = 2;
			directionalValueY = -1;
		} else if (msg.nDirection == nDirectionalValue[2]) {
			directionalValueX = -2;
			directionalValueY = -1;
		} else if (msg.nDirection == nDirectionalValue[3]) {
			directionalValueX = -2;
			directionalValueY = 1;
		}
		Vector3 vPosition = transform.position;
		vPosition.x += size * directionalValueX;
		vPosition.y += size * directionalValueY;
		transform.position = vPosition;
		nGridPosition += msg.nDirection;
		
		// Row plus column sets depth. With nSize 10 and cell 23: (2+1+3+1)*10+9 = 79, so cells
		// further down or right draw on top.
		int layerDepth = (nGridPosition / GameData.nSize + 1 + (nGridPosition % GameData.nSize + 1)) * 10 + 9;
		GameData.spLawnmowerSprite.drawLayer = layerDepth;
	}
		
	public virtual void MovementControl() {}
	
	public virtual void IsometricMovement(int nDir) {
		int size = GameData.nIsoGridSize;
		int directionalValueX = 0;
		int directionalValueY = 0;
		float fNavTank = 0;
		
		switch (nDir) {
			case -20:
				directionalValueX = 2;
				directionalValueY = 1;
				fNavTank = -0.1F;
				break;
			case 1:
				directionalValueX = 2;
				directionalValueY = -1;
				fNavTank = 0.1F;
				break;
			case 20:
				directionalValueX = -2;
				directionalValueY = -1;
				fNavTank = 0.1F;
				break;
			case -1:
				directionalValueX = -2;
				directionalValueY = 1;
				fNavTank = -0.1F;
				break;
			default:
				break;
		}
		Vector3 vPosition = transform.position;
		vPosition.x += size * directionalValueX;
		vPosition.y += size * directionalValueY;
		// Steps of 1 and 20 lower z by 0.1, while -20 and -1 raise it.
		vPosition.z -= fNavTank;
		transform.position = vPosition;
		nGridPosition += nDir;
	}
}
