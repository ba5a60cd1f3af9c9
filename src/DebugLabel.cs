/*
 * Holds four score labels; its Start and Show have empty bodies.
 */
using UnityEngine;

public class DebugLabel : MonoBehaviour
{
    public UILabel lbNitroScore;
    public UILabel lbChaChaScore;
    public UILabel lbCheckScore;
    public UILabel lbJewelScore;

    // Use this for initialization
    void Start()
    {
    }

    public void Show()
    {
    }
}
