/*
 * A camera button that forwards its press to the player object as the OnPressCamera message.
 */
using UnityEngine;

public class ChangeCamera : MonoBehaviour
{
    public enum eType : int
    {
        A,
        B,
        C,
    }

    public UISprite sprite;
    public ChangeCamera.eType type;

    void Start()
    {

    }

    void OnPressCamera()
    {
        Player.instance.gameObject.SendMessage("OnPressCamera");
    }
}
