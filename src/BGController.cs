/*
 * Shows one full-screen background at a time. Start hides the sky image and sizes both GUITextures
 * to cover the screen. The "changeBGImage" handler picks the image from a numeric background id.
 */
using UnityEngine;

[System.Serializable]
public class BGController : MonoBehaviour
{
    public GUITexture mainMenuBG;
    public GUITexture skyBG;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Messenger.instance.Listen("changeBGImage", this);
        skyBG.enabled = false;
        // The inset is centred on the texture's position; a 1024×768 screen gives Rect(-512, -384,
        // 1024, 768). The width and height are halved with integer division.
        mainMenuBG.pixelInset = new Rect((-UnityEngine.Screen.width / 2), (-UnityEngine.Screen.height / 2), UnityEngine.Screen.width, UnityEngine.Screen.height);
        skyBG.pixelInset = new Rect((-UnityEngine.Screen.width / 2), (-UnityEngine.Screen.height / 2), UnityEngine.Screen.width, UnityEngine.Screen.height);
    }

    public virtual void _ChangeBGImage(MessageChangeBGImage msg)
    {
        // Both are hidden first, so only id 1 (menu) and ids 8 and 11 (sky) show anything; every
        // other id leaves the screen without a background.
        mainMenuBG.enabled = false;
        skyBG.enabled = false;
        switch (msg.nBG)
        {
            case 0:
                break;
            case 1:
                mainMenuBG.enabled = true;
                break;
            case 2:
                break;
            case 8:
            case 11:
                skyBG.enabled = true;
                break;
            case 9:
            case 10:
                break;
            case 12:
            case 13:
                break;
            default:
                break;
        }
    }

    public virtual void Main()
    {
    }
}
