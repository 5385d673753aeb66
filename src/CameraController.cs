/*
 * Keeps the orthographic camera near the player. Update follows the player smoothly once touch
 * input has been idle for over half a second. _CenterCameraOnPlayer nudges the camera in grid
 * steps. Both use a dead zone that widens with zoom and with GUIController's extra width and
 * height. The remaining handlers snap to the player after spawning, cycle the zoom and pan by a
 * message offset. The static bAutoCenter gates both follow paths.
 */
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

    /// <summary>
    /// Static, so the setting is shared by every instance; when false, both Update and
    /// _CenterCameraOnPlayer stop following the player.
    /// </summary>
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
        // Wide screens start zoomed out at 60, which is one of the sizes _ZoomCamera cycles
        // through.
        if (UnityEngine.Screen.width > 1000)
        {
            goMainCamera.orthographicSize = 60;
        }
    }

    public virtual void Update()
    {
        // fLastTouch of 0 is treated as no touch yet; following waits until more than 0.5 s after
        // the last touch.
        if (TouchManager.fLastTouch != 0 && (!((Time.time - TouchManager.fLastTouch) <= 0.5f)))
        {
            if ((Input.touchCount == 0) && bAutoCenter)
            {
                if (!bLerping)
                {
                    vPlayerPos = GameData.goPlayerObject.transform.position;
                    nDeltaX = ((int)(vPlayerPos.x - transform.position.x));
                    nDeltaY = ((int)(vPlayerPos.y - transform.position.y));
                    // Zoom steps above size 40 widen the dead zone: size 60 gives (60-40)/8 = 2.5,
                    // truncated to 2, so the horizontal limit becomes 16 + 2 grid cells plus the
                    // clamped GUI extra.
                    nIncrease = ((int)((goMainCamera.orthographicSize - 40) / 8));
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
                    // The factor 2.5 makes t reach 1 after 0.4 s; Vector2.Lerp clamps t, so the
                    // camera then sits on the player and the equality check ends the lerp.
                    Vector2 v = Vector2.Lerp(vStartPosition, vPlayerPos, (2.5f * (Time.time - fLerpStartTime)));
                    Vector3 vNewPos = transform.position;
                    vNewPos.x = v.x;
                    vNewPos.y = v.y;
                    transform.position = vNewPos;
                    Vector2 vCameraPos = transform.position;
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
        // Copies only x and y so the camera keeps its z distance.
        Vector3 vPos = transform.position;
        vPos.x = GameData.goPlayerObject.transform.position.x;
        vPos.y = GameData.goPlayerObject.transform.position.y;
        transform.position = vPos;
    }

    public virtual void _CenterCameraOnPlayer(MessageCenterCameraOnPlayer msg)
    {
        if (bAutoCenter)
        {
            Vector3 vPlayerPos = GameData.goPlayerObject.transform.position;
            int nDeltaX = ((int)(vPlayerPos.x - transform.position.x));
            int nDeltaY = ((int)(vPlayerPos.y - transform.position.y));
            int nMultiply = ((int)((goMainCamera.orthographicSize - 40) / 8));
            // On wide screens the base size is 60, matching Start, so the multiplier measures zoom
            // relative to that default.
            if (UnityEngine.Screen.width > 1000)
            {
                nMultiply = ((int)((goMainCamera.orthographicSize - 60) / 8));
            }
            if (Mathf.Abs(nDeltaX) > (16 + (nMultiply * GameData.nIsoGridSize)) + Mathf.Clamp(GUIController.nWidthExtra / 16, 0, 32))
            {
                Vector3 vNewPosX = transform.position;
                // Integer division of the delta by its absolute value gives +1 or -1, so the
                // camera steps two grid sizes toward the player; a delta of -50 moves it by -2 ×
                // nIsoGridSize.
                vNewPosX.x += (nDeltaX / Mathf.Abs(nDeltaX)) * GameData.nIsoGridSize * 2;
                transform.position = vNewPosX;
            }
            if (Mathf.Abs(nDeltaY) > (8 + (nMultiply * GameData.nIsoGridSize / 2)) + Mathf.Clamp(GUIController.nHeightExtra / 16, 0, 32))
            {
                Vector3 vNewPosY = transform.position;
                vNewPosY.y += (nDeltaY / Mathf.Abs(nDeltaY)) * GameData.nIsoGridSize;
                transform.position = vNewPosY;
            }
        }
    }

    public virtual System.Collections.IEnumerator LerpCamera()
    {
        if (transform.position != vEnd)
        {
            // Interpolates from vStart to vEnd over one second from fStartTime; Start sets both to
            // the current position, so the loop does nothing until they differ.
            while (transform.position != vEnd)
            {
                transform.position = Vector3.Lerp(vStart, vEnd, (1 * (Time.time - fStartTime)));
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public virtual void _ZoomCamera(MessageZoomCamera msg)
    {
        float fSize = goMainCamera.orthographicSize;
        // Cycles 40 → 60 → 80 → 40; a size outside these three is left unchanged.
        if (fSize == 40)
        {
            goMainCamera.orthographicSize = 60;
        }
        else if (fSize == 60)
        {
            goMainCamera.orthographicSize = 80;
        }
        else if (fSize == 80)
        {
            goMainCamera.orthographicSize = 40;
        }
    }

    public virtual void _MoveCamera(MessageMoveCamera msg)
    {
        // Moves goMainCamera's transform, which is not necessarily the transform this component
        // follows with.
        Vector3 vPos = goMainCamera.transform.position;
        vPos.x += msg.nDisplacementX;
        vPos.y += msg.nDisplacementY;
        goMainCamera.transform.position = vPos;
    }

    public virtual void Main()
    {
    }
}
