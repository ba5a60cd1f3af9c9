/*
 * Shop screen component. All of its behaviour comes from Generic_ShopMain; this class adds
 * nothing.
 */
using UnityEngine;

public class ShopMain : Generic_ShopMain
{
}
