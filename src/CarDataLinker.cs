/*
 * Editor-time setup tool for a car or robot model. Because of ExecuteInEditMode, ticking linkNow
 * in the Inspector makes the next Update rebuild the object's animation and audio helpers, then
 * clear the flag. It swaps an Animator for a legacy Animation component, removes any JumpLanding,
 * and walks the tracks in enum order. Clips load from Resources by type, car name or robot paths,
 * and JumpLanding is added with step or landing sounds where needed. For player cars it then
 * assigns a material chosen by car name and class type. In play mode, Start switches the component
 * off so none of this runs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CarDataLinker : MonoBehaviour 
{
    public bool linkNow = false;
	/// <summary>
	/// Tracks are processed in declared order up to MAX_COUNT; car2robot and robot2car come after
	/// race and reuse the JumpLanding it creates.
	/// </summary>
	public enum eAnimTrack
	{
		damage,
		explosion,
		jump,
		race,
        rotate,
        car2robot,
        robot2car,
		MAX_COUNT,
	}

	public enum eAnimType
	{
		CAR_5,
		CAR_200,
        Robot,
		helly,	// helly는 카 이름이 A 타입에 변경되면서 애니매이션만 사용하고 있다.
	}

	/// <summary>
	/// For non-robot clips, the type names both the folder and the prefab prefix, as in
	/// Car/CAR_5/CAR_5@race.
	/// </summary>
	public eAnimType type;
    public string carName;
    
    public CRSystem.eCarClassType classType;

    public bool isPlayer;
    
    /// <summary>
    /// Player car의 경우 체인지 로봇을 했는지 안했는지 체크
    /// </summary>
    public bool isAddedRobot;
    
    void Start()
    {
        if(Application.isPlaying == true)
            enabled = false;
    }

	void Update () 
	{
        // Runs once per tick of linkNow, which is cleared at the end.
        if (linkNow)
        {
            // 기존에 따로 있던 Animatior 컴포넌트 제거
            if (GetComponent<Animator>() != null) DestroyImmediate(GetComponent<Animator>());

            // Animation 컴포넌트 추가
            if (GetComponent<Animation>() == null) gameObject.AddComponent<Animation>();			

            // Any existing JumpLanding is dropped so each run rebuilds it from scratch.
            if (gameObject.GetComponent<JumpLanding>() != null)
            {
                DestroyImmediate(gameObject.GetComponent<JumpLanding>());
            }

			for (int i = 0, count = (int)eAnimTrack.MAX_COUNT; i < count; i++)
            {
				eAnimTrack animTrack = (eAnimTrack)i;
				switch(animTrack)
                {
					case eAnimTrack.race:
                        // Robot models load the race clip directly as an AnimationClip from the
                        // lowercased car-name folder and make it the default clip. They then
                        // ensure a JumpLanding carrying the run step sound.
                        if (isAddedRobot == true)
                        {
                            AnimationClip clip = Resources.Load(string.Format("Car/{0}/{1}", carName.ToLower(), animTrack.ToString())) as AnimationClip;
                            Debug.Log(clip);
                            // continue skips to the next track, leaving race without a clip when
                            // the load fails.
                            if (clip == null)
                                continue;

                            animation.AddClip(clip, animTrack.ToString());
                            animation.clip = clip;
                            
                            JumpLanding jumpLanding = gameObject.GetComponent<JumpLanding>();
                            if (jumpLanding == null)
                            {
                                jumpLanding = gameObject.AddComponent<JumpLanding>();                                
                            }                            
                            // LoadAssetAtPath reads a project asset path, which works only in the
                            // editor.
                            jumpLanding.stepClip = (AudioClip)Resources.LoadAssetAtPath("Assets/02_Game/Sounds/Roboca_run.wav", typeof(AudioClip));
                        }
                        else
                        {
                            GameObject goCAR = null;
                            // Non-robot cars take the race clip from a prefab's Animation
                            // component, for example Car/CAR_200/CAR_200@race.
                            goCAR = Resources.Load(string.Format("Car/{0}/{0}@{1}", type.ToString(), animTrack.ToString())) as GameObject;
                            Debug.Log(goCAR);
                            if (goCAR == null)
                                continue;						

                            animation.AddClip(goCAR.animation[animTrack.ToString()].clip, animTrack.ToString());
                            if (animTrack == eAnimTrack.race)							
                                animation.clip = goCAR.animation[animTrack.ToString()].clip;	
                        }
						break;

                    case eAnimTrack.damage:
                    case eAnimTrack.explosion:
                    case eAnimTrack.rotate:
						GameObject goAni = null;
                        
                        // Robot clips come from the lowercased car-name folder with a
                        // name_robot@track prefab, and non-robot clips come from the type prefab;
                        // a missing prefab skips the track.
                        if (isAddedRobot)
                        {
                            goAni = Resources.Load(string.Format("Car/{0}/{0}_robot@{1}", carName.ToLower(), animTrack.ToString())) as GameObject;
                        }
                        else
                        {
                            goAni = Resources.Load(string.Format("Car/{0}/{0}@{1}", type.ToString(), animTrack.ToString())) as GameObject;
                        }
                        Debug.Log("damage: " + goAni);

						if (goAni == null)
                            continue;

						animation.AddClip(goAni.animation[animTrack.ToString()].clip, animTrack.ToString());
						if (animTrack == eAnimTrack.race)							
							animation.clip = goAni.animation[animTrack.ToString()].clip;					
                        break;

					case eAnimTrack.jump:
                        // Only player cars without a robot get a jump clip: helly uses its own
                        // folder and every other name uses the CAR_5 clip. A fresh JumpLanding
                        // with the landing sound replaces any existing one.
                        if (isPlayer == true && isAddedRobot == false)
                        {
                            AnimationClip jump;
                            if (carName == eAnimType.helly.ToString())
                            {
                                jump = Resources.Load(string.Format("Car/{0}/{1}", eAnimType.helly.ToString(), animTrack.ToString())) as AnimationClip;
                            }
                            else
                            {
                                jump = Resources.Load(string.Format("Car/{0}/{1}", eAnimType.CAR_5.ToString(), animTrack.ToString())) as AnimationClip;    
                            }
                            Debug.Log("Animation : " + jump);
                            if (jump == null)
                                continue;

                            animation.AddClip(jump, animTrack.ToString());
                            if (gameObject.GetComponent<JumpLanding>() != null)
                            {
                                DestroyImmediate(gameObject.GetComponent<JumpLanding>());
                            }                            
                            JumpLanding jumpLanding = gameObject.AddComponent<JumpLanding>();
                            jumpLanding.landingClip = (AudioClip)Resources.LoadAssetAtPath("Assets/02_Game/Sounds/jump landing.wav", typeof(AudioClip));
                        }
                        break;

                    case eAnimTrack.car2robot:
                    case eAnimTrack.robot2car:
                        // Transformation clips are added only for player robots. The JumpLanding
                        // from the race track is reused and given the landing sound if it has
                        // none.
                        if (isAddedRobot && isPlayer)
                        {
                            GameObject ani = Resources.Load(string.Format("Car/{0}/{0}_robot@{1}", carName.ToLower(), animTrack.ToString())) as GameObject;
                            Debug.Log(ani);
                            if (ani == null)
                                continue;

                            animation.AddClip(ani.animation[animTrack.ToString()].clip, animTrack.ToString());

                            JumpLanding jumpLanding = gameObject.GetComponent<JumpLanding>();
                            if (jumpLanding == null)
                            {
                                jumpLanding = gameObject.AddComponent<JumpLanding>();                                
                            }
                            if (jumpLanding.landingClip == null)
                            {
                                jumpLanding.landingClip = (AudioClip)Resources.LoadAssetAtPath("Assets/02_Game/Sounds/jump landing.wav", typeof(AudioClip));
                            }                                                        
                        }

                        break;
				}
			}
			
			// Stops the default clip from starting on its own when the object loads.
			animation.playAutomatically = false;

            if (isPlayer == true)
            {
                // The object is parked at the world origin while the material is swapped, then put
                // back afterwards.
                Vector3 origPos = transform.position;
                transform.position = Vector3.zero;
                string materialPath;
                
                // Takes the first SkinnedMeshRenderer found on this object or its children.
                SkinnedMeshRenderer mesh = GetComponentInChildren<SkinnedMeshRenderer>();
                Debug.Log("material size : " + carName.Length + "carName : " + carName);
                Material material = null;
                
                if (isAddedRobot)
                {
                    // Robot material paths use the lowercased name for the folder and try the
                    // class-specific material name_robot_class first, then name_robot.
                    materialPath = string.Format("Car/{0}/Materials/{1}_robot_{2}", carName.ToLower(), carName, classType.ToString());
                    Debug.Log(materialPath);
                    material = Resources.Load(materialPath, typeof(Material)) as Material;
                    if (material == null)
                    {
                        materialPath = string.Format("Car/{0}/Materials/{1}_robot", carName.ToLower(), carName);
                        Debug.Log(materialPath);
                        material = Resources.Load(materialPath, typeof(Material)) as Material;
                    }
                }
                else
                {
                    // Non-robot paths keep carName's case for both folder and file, falling back
                    // from name_class to name; if both are missing, the renderer gets a null
                    // material.
                    materialPath = string.Format("Car/{0}/Materials/{1}_{2}", carName, carName, classType.ToString());
                    Debug.Log(materialPath);
                    material = Resources.Load(materialPath, typeof(Material)) as Material;
                    if (material == null)
                    {
                        materialPath = string.Format("Car/{0}/Materials/{1}", carName, carName);
                        Debug.Log(materialPath);
                        material = Resources.Load(materialPath, typeof(Material)) as Material;
                    }
                }

                mesh.sharedMaterial = material;				
                transform.position = origPos;
            }

            linkNow = false;
        }
    }

    /// <summary>
    /// Depth-first search in child index order for the first transform named Bone_wheel, including
    /// t itself; returns null if none.
    /// </summary>
    GameObject FindRootObject(Transform t)
    {
        GameObject ret = null;
        if (t.name == "Bone_wheel")
        {
            return t.gameObject;
        }
        
        for (int i = 0; i < t.childCount; i++)
        {
            ret = FindRootObject(t.GetChild(i));
            if (ret != null)
            {
                return ret;
            }
        }

        return null;
    }
}
