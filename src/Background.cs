/*
 * Builds a scrolling road from map pieces and swaps them as they pass. CreateMap, run from Start,
 * instantiates every numbered piece of each theme and the tunnel pieces as inactive children of
 * mapAttachedObject. It then takes the first two pieces of the selected theme as currentMap and
 * nextMap. SetScroll, called from outside, slides both pieces and tunes the ground particle
 * emitters to the speed. Update watches nextMap and, once its local z drops below zero, retires
 * currentMap and pulls a fresh piece through GetNextMap. NextMapTheme queues the tunnel pieces,
 * after which GetNextMap moves on to the following theme.
 */
using UnityEngine;
using System.Collections;

public class Background : MonoBehaviour 
{		
    public GameObject mapAttachedObject;

	GameObject currentMap;
	GameObject nextMap;
	
	/// <summary>
	/// Width of one lane in local x units; BaseData divides a car's x by it to get a lane offset,
	/// so x = 3.6 reads as 2 lanes.
	/// </summary>
	public static readonly float lineSpace = 1.8f;    

    #region MapRes
    public GameObject GetCurrentMap()
    {
        return currentMap;
    }

    /// <summary>
    /// One theme's pieces: themeName is the prefix for resource loading, and mapRes is filled at
    /// runtime by SetMapResources.
    /// </summary>
    [System.Serializable]
    public class MapThemeData
    {
        public string themeName;
        public int loopCount;
        public ArrayList mapRes = new ArrayList();      
    }
    #endregion

    #region Inspector Values
    public MapThemeData[] mapThemeOrder;
	/// <summary>
	/// Counts pieces handed out from mapList; GetNextMap wraps it with modulo for themes and resets
	/// it to 0 when the tunnel list runs out.
	/// </summary>
	int mapLoopIndex;
    int selectMapTheme;    
    ArrayList mapList;

    public string[] tunnelMapName;    
    ArrayList tunnelMapRes;
    
    [HideInInspector]
    public bool isTunnel;

    public GameObject groundParticlePrefab;
    public ParticleEmitter[] groundParticle
    {
        get { return groundEffect; }
    }
    /// <summary>
    /// Only filled when quality is not Low; SetScroll checks the same condition before touching it.
    /// </summary>
    ParticleEmitter[] groundEffect = new ParticleEmitter[2];
    #endregion   
        
	void Start () 
    {
        CreateMap();
	}    

    #region Create Map
    public void CreateMap()
    {
        //make ground effect
        if (CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == false)
        {
            for (int i = 0; i < groundEffect.Length; ++i)
            {
                GameObject effect = Instantiate(groundParticlePrefab) as GameObject;
                groundEffect[i] = effect.GetComponent<ParticleEmitter>();
                GOStatic.SetParent(effect, this.gameObject);
            }
            groundEffect[0].transform.localPosition = new Vector3(-5.8f, 1.8f, 0f);
            groundEffect[1].transform.localPosition = new Vector3(+5.8f, 1.8f, 0f);
        }

        //load map resources in resource folder
        SetMapResources();

        //display first map
        mapList = mapThemeOrder[selectMapTheme].mapRes;
        // Both pieces start at (0,0,100) from GetNextMap, and only the current one is pulled back
        // to the origin, so nextMap waits ahead.
        currentMap = GetNextMap();
        nextMap = GetNextMap();

        currentMap.transform.localPosition = Vector3.zero;
    }
    #endregion

	void Update () 
    {
        if (Player.instance.isPause == true || Player.instance.isTutorial == true)
            return;

        #region Map Switch Proc
        Transform nextMapTrans = nextMap.transform;
        Vector3 localPos = nextMapTrans.localPosition;

        // nextMap has scrolled past z = 0, so it becomes the current piece and a new piece is
        // queued.
        if (localPos.z < 0)
        {
            NGUITools.SetActive(currentMap, false);
            currentMap = nextMap;
            nextMap = GetNextMap();

            // The new piece is moved by a vector built from the old one's position: z takes the
            // old y, and y becomes the old y minus the overshoot. For old (0, 0, -0.5) the
            // translate is (0, 0.5, 0), applied in the new piece's own rotated axes because
            // Translate defaults to self space.
            float scrollValue = localPos.z;
            localPos.z = localPos.y;
            localPos.y -= scrollValue;
            nextMap.transform.Translate(localPos);
        }    
        #endregion     
	}

    GameObject GetNextMap()
    {
        // mapList must not be empty, since the modulo by Count would throw. The same GameObjects
        // are reused in rotation, and each is reset to (0,0,100) with a 270 degree x rotation.
        GameObject map = mapList[mapLoopIndex % mapList.Count] as GameObject;
        NGUITools.SetActive(map, true);

        Transform mapTrans = map.transform;
        Vector3 v3 = mapTrans.localPosition;
        v3.x = 0;
        v3.y = 0;
        v3.z = 100f;
        mapTrans.localPosition = v3;
        mapTrans.localRotation = Quaternion.Euler(new Vector3(270, 0, 0));

        ++mapLoopIndex;
        // With two tunnel pieces, the first two calls after NextMapTheme return them. The second
        // call also switches mapList to the next theme, wrapping to 0 after the last, starting
        // from its first piece.
        if (isTunnel == true && mapList.Count == mapLoopIndex)
        {
            mapLoopIndex = 0;
            isTunnel = false;
            selectMapTheme = (selectMapTheme + 1) % mapThemeOrder.Length;
            mapList = mapThemeOrder[selectMapTheme].mapRes;                        
        }        
        return map;
    }

    public void NextMapTheme()
    {
        // Takes effect from the next GetNextMap call; the already queued nextMap still belongs to
        // the old theme.
        isTunnel = true;
        mapList = tunnelMapRes;
        mapLoopIndex = 0;
    }

    public void SetScroll(float _scroll, float _speed)
    {
        // Moves both pieces along their local y; Update only swaps once this motion has carried
        // nextMap's local z below zero.
        currentMap.transform.Translate(new Vector3(0, _scroll, 0));
        nextMap.transform.Translate(new Vector3(0, _scroll, 0));

        if (CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == false)
        {
            groundParticle[0].localVelocity = new Vector3(0, 0, -_speed * 0.5f);
            // Emission rises only above Car.defaultSpeed (declared as 80). At speed 180, min is
            // (180 - 80) * 0.03 = 3 and max is 3.6; at 80 or less both are 0. The second emitter
            // copies the first.
            groundParticle[0].minEmission = Mathf.Max(_speed - Car.defaultSpeed, 0) * 0.03f;
            groundParticle[0].maxEmission = groundParticle[0].minEmission * 1.2f;
            groundParticle[1].localVelocity = groundParticle[0].localVelocity;
            groundParticle[1].minEmission = groundParticle[0].minEmission;
            groundParticle[1].maxEmission = groundParticle[0].maxEmission;
        }
    }

    void SetMapResources()
    {
        for (int i = 0; i < mapThemeOrder.Length; i++)
        {
            // Pieces are numbered from 01 with two digits, so theme X loads Background/X01, X02
            // and so on, stopping at the first missing number; a gap hides every later piece.
            int count = 1;

            while (true)            
            {
                GameObject res = ResourceByOption.Load(string.Format("Background/{0}{1:D2}", mapThemeOrder[i].themeName, count)) as GameObject;
                if (res != null)
                {
                    GameObject mapObj = Instantiate(res) as GameObject;
                    GOStatic.SetParent(mapObj, mapAttachedObject);
                    mapObj.isStatic = true;
                    // The tag depends only on whether the instance's name contains the lowercase
                    // text sand.
                    if (mapObj.name.IndexOf("sand") >= 0)
                    {
                        mapObj.tag = "Sand";
                    }
                    else
                    {
                        mapObj.tag = "Asphalt";
                    }
                    mapThemeOrder[i].mapRes.Add(mapObj);
                    NGUITools.SetActive(mapObj, false);
                }
                else
                {
                    break;
                }

                ++count;
            }
        }

        tunnelMapRes = new ArrayList();
        for (int i = 0; i < tunnelMapName.Length; i++)
        {
            // Tunnel names are loaded as given with no numbering, and every name must exist, since
            // the load result goes straight to Instantiate.
            GameObject mapObj = Instantiate(ResourceByOption.Load(string.Format("Background/{0}", tunnelMapName[i]))) as GameObject;
            GOStatic.SetParent(mapObj, mapAttachedObject);
            mapObj.isStatic = true;
            tunnelMapRes.Add(mapObj);
            NGUITools.SetActive(mapObj, false);
        }

        // Runs after all instances exist, releasing loaded assets that nothing references any
        // more.
        Resources.UnloadUnusedAssets();
    }
}
