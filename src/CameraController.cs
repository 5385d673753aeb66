using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraController : MonoBehaviour
{
    public Camera goMainCamera;
    public bool bLerping = false;
    public Vector2 vStartPosition = default(Vector2);
    public Vector2 vPlayerPos = default(Vector2);
    public int nDeltaX = 0;
    public int nDeltaY = 0;
    public int nIncrease = 0;
    public float fLerpStartTime = 0f;
    public Vector3 vStart = new Vector3(0, 0, 0);
    public Vector3 vEnd = new Vector3(0, 0, 0);
    public float fStartTime = 0f;

    [System.NonSerialized]
    public static bool bAutoCenter = true;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Messenger.instance.Listen("spawningComplete", this);
        Messenger.instance.Listen("centerCameraOnPlayer", this);
        Messenger.instance.Listen("zoomCamera", this);
        Messenger.instance.Listen("moveCamera", this);
        vStart = transform.position;
        vEnd = vStart;
        if (UnityEngine.Screen.width > 1000)
        {
            goMainCamera.orthographicSize = (float)60;
        }
    }

    public virtual void Update()
    {
        // Auto-follow waits until 0.5 s after the last touch and while no finger is down, so it
        // does not fight manual panning.
        if (TouchManager.fLastTouch != 0 && (!((Time.time - TouchManager.fLastTouch) <= 0.5f)))
        {
            if ((Input.touchCount == 0) && bAutoCenter)
            {
                if (!bLerping)
                {
                    vPlayerPos = GameData.goPlayerObject.transform.position;
                    nDeltaX = ((int)(vPlayerPos.x - transform.position.x));
                    nDeltaY = ((int)(vPlayerPos.y - transform.position.y));
                    // nIncrease is 0 at size 40, 2 at 60 and 5 at 80, so the dead zone widens as
                    // the view zooms out.
                    nIncrease = ((int)((goMainCamera.orthographicSize - 40) / 8));
                    // The vertical dead zone grows at half the horizontal rate, following the 2:1
                    // isometric grid. Extra GUI width or height adds up to 32 units more.
                    if (((Mathf.Abs(nDeltaX) > (16 + (nIncrease * GameData.nIsoGridSize)) + Mathf.Clamp(GUIController.nWidthExtra / 16, 0, 32)) || (Mathf.Abs(nDeltaY) > ((8 + (nIncrease * GameData.nIsoGridSize / 2)) + Mathf.Clamp(GUIController.nHeightExtra / 16, 0, 32)))))
                    {
                        fLerpStartTime = Time.time;
                        bLerping = true;
                        vStartPosition = transform.position;
                    }
                }
                else
                {
                    vPlayerPos = GameData.goPlayerObject.transform.position;
                    Vector2 v = default(Vector2);
                    // The lerp factor reaches 1 after 0.4 s (2.5 x 0.4), after which the camera
                    // sits exactly on the player.
                    v = Vector2.Lerp(vStartPosition, vPlayerPos, (2.5f * (Time.time - fLerpStartTime)));
                    float fNewX;
                    Vector3 vNewPosX;
                    fNewX = v.x;
                    vNewPosX = transform.position;
                    vNewPosX.x = fNewX;
                    transform.position = vNewPosX;
                    float fNewY;
                    Vector3 vNewPosY;
                    fNewY = v.y;
                    vNewPosY = transform.position;
                    vNewPosY.y = fNewY;
                    transform.position = vNewPosY;
                    Vector2 vCameraPos = (Vector2)transform.position;
                    // The exact comparison only succeeds once the factor is clamped to 1 and the
                    // camera equals the player position, which ends the glide.
                    if (vCameraPos == vPlayerPos)
                    {
                        bLerping = false;
                    }
                }
            }
        }
    }

    public virtual void _SpawningComplete(MessageSpawningComplete msg)
    {
        float fPlayerX = GameData.goPlayerObject.transform.position.x;
        Vector3 vPosX = transform.position;
        vPosX.x = fPlayerX;
        transform.position = vPosX;
        float fPlayerY = GameData.goPlayerObject.transform.position.y;
        Vector3 vPosY = transform.position;
        vPosY.y = fPlayerY;
        transform.position = vPosY;
    }

    public virtual void _CenterCameraOnPlayer(MessageCenterCameraOnPlayer msg)
    {
        if (bAutoCenter)
        {
            Vector3 vPlayerPos = GameData.goPlayerObject.transform.position;
            int nDeltaX = ((int)(vPlayerPos.x - transform.position.x));
            int nDeltaY = ((int)(vPlayerPos.y - transform.position.y));
            // Screens wider than 1000 px start at size 60 (see Start), so the base size is moved
            // to keep the step count at zero by default.
            int nMultiply = ((int)((goMainCamera.orthographicSize - 40) / 8));
            if (UnityEngine.Screen.width > 1000)
            {
                nMultiply = ((int)((goMainCamera.orthographicSize - 60) / 8));
            }
            if (Mathf.Abs(nDeltaX) > (16 + (nMultiply * GameData.nIsoGridSize)) + Mathf.Clamp(GUIController.nWidthExtra / 16, 0, 32))
            {
                float fNewX;
                Vector3 vNewPosX;
                // Steps two grid units toward the player along X; nDeltaX is nonzero here because
                // it is above a non-negative threshold.
                fNewX = transform.position.x + (nDeltaX / Mathf.Abs(nDeltaX)) * GameData.nIsoGridSize * 2;
                vNewPosX = transform.position;
                vNewPosX.x = fNewX;
                transform.position = vNewPosX;
            }
            if (Mathf.Abs(nDeltaY) > (8 + (nMultiply * GameData.nIsoGridSize / 2)) + Mathf.Clamp(GUIController.nHeightExtra / 16, 0, 32))
            {
                float fNewY;
                Vector3 vNewPosY;
                // Y steps by one grid unit, half of the X step, matching the isometric ratio.
                fNewY = transform.position.y + (nDeltaY / Mathf.Abs(nDeltaY)) * GameData.nIsoGridSize;
                vNewPosY = transform.position;
                vNewPosY.y = fNewY;
                transform.position = vNewPosY;
            }
        }
    }

    public virtual System.Collections.IEnumerator LerpCamera()
    {
        if (transform.position != vEnd)
        {
            while (transform.position != vEnd)
            {
                // A factor of 1 per second means the move takes about one second from fStartTime;
                // the loop ends once Lerp clamps to vEnd.
                transform.position = Vector3.Lerp(vStart, vEnd, (1 * (Time.time - fStartTime)));
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Cycles 40 → 60 → 80 → 40. Any other size, set elsewhere, is left unchanged.
    /// </summary>
    public virtual void _ZoomCamera(MessageZoomCamera msg)
    {
        float fSize = goMainCamera.orthographicSize;
        if (fSize == 40)
        {
            goMainCamera.orthographicSize = (float)60;
        }
        else if (fSize == 60)
        {
            goMainCamera.orthographicSize = (float)80;
        }
        else if (fSize == 80)
        {
            goMainCamera.orthographicSize = (float)40;
        }
    }

    public virtual void _MoveCamera(MessageMoveCamera msg)
    {
        float fNewX = goMainCamera.transform.position.x + msg.nDisplacementX;
        Vector3 vPosX = goMainCamera.transform.position;
        vPosX.x = fNewX;
        goMainCamera.transform.position = vPosX;
        float fNewY = goMainCamera.transform.position.y + msg.nDisplacementY;
        Vector3 vPosY = goMainCamera.transform.position;
        vPosY.y = fNewY;
        goMainCamera.transform.position = vPosY;
    }

    public virtual void Main()
    {
    }
}
