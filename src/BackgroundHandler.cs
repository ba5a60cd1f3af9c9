/*
 * Creates the background when this object wakes. The Normal play level gets the Background prefab
 * and every other level gets Background_Hurdle; either is parented here and renamed Background.
 */
using UnityEngine;

public class BackgroundHandler : MonoBehaviour
{
	public GameObject map;
	
	void Awake()
	{
        switch(CRSystem.instance.playLevel)
        {
            case CRSystem.ePlayLevel.Normal:
		        map = Instantiate(Resources.Load("Prefabs/Background")) as GameObject;
                break;
            default:
                map = Instantiate(Resources.Load("Prefabs/Background_Hurdle")) as GameObject;
                break;
        }
        GOStatic.SetParent(map, gameObject);
		map.name = "Background";
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
