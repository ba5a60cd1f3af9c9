/*
 * Holds two serialized flags for whether the lobby shop and driver tabs show a new icon, each read
 * through a getter.
 */
using UnityEngine;

/**
 *
 */
public class Glocalization_Option : MonoBehaviour
{
    //=============================================================================

    public bool m_IsVisibleLobbyShopTabNewIcon;

    /**
     * 
     */
    public bool isVisibleLobbyShopTabNewIcon
    {
        get { return m_IsVisibleLobbyShopTabNewIcon; }
    }

    /// <summary>
    /// Driver tab counterpart of the shop flag.
    /// </summary>
    public bool m_IsVisibleLobbyDriverTabNewIcon;

    /**
     *
     */
    public bool isVisibleLobbyDriverTabNewIcon
    {
        get { return m_IsVisibleLobbyDriverTabNewIcon; }
    }


    //=============================================================================
}
