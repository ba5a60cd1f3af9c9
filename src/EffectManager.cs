/*
 * Loads the car's effect prefab, plus a robot one when the car has a robot, and attaches them to
 * the player's bones, then finds the player's particle systems by name and keeps references in the
 * public fields. Setting needs Player.instance and its baseData already set up. Every system
 * except the two sirens is stopped and kept from playing on awake; the sirens get double start
 * size instead.
 */
using UnityEngine;
public class EffectManager : MonoBehaviour
{
    [HideInInspector]
    public ParticleSystem speed = null;
    [HideInInspector]
    public ParticleSystem slipStream = null;
    [HideInInspector]
    public ParticleSystem nitro = null;
    [HideInInspector]
    public ParticleSystem sparkFront = null;
    [HideInInspector]
    public ParticleSystem sparkLeft = null;
    [HideInInspector]
    public ParticleSystem sparkRight = null;
    [HideInInspector]
    public ParticleSystem magnet = null;
    [HideInInspector]
    public ParticleSystem taillightLeft = null;
    [HideInInspector]
    public ParticleSystem taillightRight = null;
    [HideInInspector]
    public ParticleSystem dustSoil = null;
    [HideInInspector]
    public ParticleSystem shadowEF = null;
    [HideInInspector]
    public ParticleSystem bigEF = null;
    [HideInInspector]
    public ParticleSystem explisionEffect = null;
    [HideInInspector]
    public ParticleSystem oilSpotsEffect = null;
    [HideInInspector]
    public ParticleSystem bubbleEffect = null;

    [HideInInspector]
    public GameObject defaultEffectObject = null;
    [HideInInspector]
    public GameObject robotEffectObject = null;

    public void Setting()
    {
        Player player = Player.instance;
        string carName = player.carName.ToString();
        // 효과가 없기때문에 에이브로 처리
        if (carName == "SSANENG")
        {
            // SSANENG uses the AVEO effects, so both the prefab path and object names use AVEO.
            carName = "AVEO";
        }

        // 오브젝트 배치
        defaultEffectObject = Instantiate(Resources.Load(string.Format("Car/{0}/{0}_Effect", carName))) as GameObject;
        defaultEffectObject.name = carName + "_Effect";
        defaultEffectObject.transform.parent = player.baseData.rootBone.transform;

        if (player.baseData.robot != null)
        {
            robotEffectObject = Instantiate(Resources.Load(string.Format("Car/{0}/{0}_Robot_Effect", carName))) as GameObject;
            robotEffectObject.name = carName + "_Robot_Effect";
            robotEffectObject.transform.parent = player.baseData.robotRootBone.transform;
        }
        // The search covers the player's particle systems, including the newly attached prefabs; a
        // later system with the same name overwrites an earlier reference.
        ParticleSystem[] particleSystems = Player.instance.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem par in particleSystems)
        {
            if (par.name == "car_speed_up0")
            {
                speed = par;
            }
            else if (par.name == "speed_ring")
            {
                slipStream = par;
            }
            else if (par.name == "SuperPower02")
            {
                nitro = par;
            }
            else if (par.name == "spark_front")
            {
                sparkFront = par;
            }
            else if (par.name == "spark_left")
            {
                sparkLeft = par;
            }
            else if (par.name == "spark_right")
            {
                sparkRight = par;
            }
            else if (par.name == "magnet")
            {
                magnet = par;
            }
            else if (par.name == "taillight_left")
            {
                taillightLeft = par;
            }
            else if (par.name == "taillight_right")
            {
                taillightRight = par;
            }
            else if (par.name == "dust_soil")
            {
                dustSoil = par;
            }
            else if (par.name == "shadow_EF")
            {
                shadowEF = par;
            }
            else if (par.name == "SuperPower_big")
            {
                bigEF = par;
            }
            else if (par.name == "burn")
            {
                explisionEffect = par;
            }
            else if (par.name == "Oil")
            {
                oilSpotsEffect = par;
            }
            else if (par.name == "Poly_B_EFF")
            {
                bubbleEffect = par;
            }
            else if (par.name == "Siren_left" || par.name == "Siren_right")
            {
                // Sirens skip the stop below, keeping their playOnAwake setting; only their start
                // size doubles.
                par.startSize *= 2f;
                continue;
            }
            // Every other system, referenced or not, starts stopped and must be played explicitly.
            par.playOnAwake = false;
            par.Stop();
        }
    }
}
