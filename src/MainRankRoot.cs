/*
 * Subclass of Generic_MainRankRoot whose only member is a constructor calling the base.
 */
using UnityEngine;

public class MainRankRoot : Generic_MainRankRoot
{
    public MainRankRoot() : base()
    {
    }
}
