/*
 * Spawns left or right pop-up effects beside the player's on-screen position and grows each toward
 * a fixed scale, destroying it on arrival. Set places an instance and enables the component;
 * Update animates all live instances and disables itself when the list is empty, so it does no
 * work while idle.
 */
using UnityEngine;
using System.Collections;

public class ChaEffect : MonoBehaviour
{
    public GameObject leftPrefab;
    public GameObject rightPrefab;

    ArrayList effectList = new ArrayList();

    /// <summary>
    /// Final scale; MoveTowards lands on it exactly, which is what triggers destruction.
    /// </summary>
    Vector3 target = new Vector3( 1.2f, 1.2f, 1f );

    void Start()
    {
        enabled = false;
    }

	void Update () {
        Transform trans;

        // i advances only when nothing is removed, because removal shifts the next element into
        // slot i.
        for (int i = 0; i < effectList.Count; )
        {
            trans = (effectList[i] as GameObject).transform;
            if (trans.localScale == target)
            {
                effectList.Remove( effectList[i] );
                GameObject.DestroyImmediate( trans.gameObject );
            }
            else 
            {
                trans.localScale = Vector3.MoveTowards( trans.localScale, target, Time.deltaTime * 4f );
                ++i;
            }
        }

        // 재사용하는 로직이 복잡해질거 같아서.. ㅡ.ㅡ 그냥 Destroy하기로 .. -_-
        if (effectList.Count == 0)
        {
            enabled = false;
        }
	}

    public void Set(bool isLeft)
    {
        GameObject obj = null;
        Vector3 cameraPos = Player.instance.mTrans.position;

        if (isLeft)
        {
            obj = Instantiate( leftPrefab ) as GameObject;
            GOStatic.SetParent(obj, gameObject);
            // The effect is placed one world unit left of the player.
            cameraPos.x -= 1f;

            // Viewport coordinates are scaled to UI units by activeHeight, with x widened by the
            // aspect ratio; at 1280x720 with activeHeight 720, viewport (0.5, 0.5) becomes (640,
            // 360).
            Vector3 vec = Camera.mainCamera.WorldToViewportPoint( cameraPos );
            // 1:1비율로 바꿔주기.
            float ratio = (float)Screen.width / (float)Screen.height;
            vec.x = vec.x * UIRoot.list[0].activeHeight * ratio;
            vec.y = vec.y * UIRoot.list[0].activeHeight;
            vec.z = 0f;
            obj.transform.localPosition = vec;
        }
        else
        {
            obj = Instantiate( rightPrefab ) as GameObject;
            GOStatic.SetParent(obj, gameObject);
            cameraPos.x += 1f;

            Vector3 vec = Camera.mainCamera.WorldToViewportPoint( cameraPos );
            // 1:1비율로 바꿔주기.
            float ratio = (float)Screen.width / (float)Screen.height;
            vec.x = vec.x * UIRoot.list[0].activeHeight * ratio;
            vec.y = vec.y * UIRoot.list[0].activeHeight;
            vec.z = 0f;
            obj.transform.localPosition = vec;
        }

        effectList.Add( obj );

        enabled = true;
    }
}
