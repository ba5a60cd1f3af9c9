/*
 * At start, fades a black overlay from opaque to clear over m_FadeTime seconds.
 */
using UnityEngine;

public class FadeOn : MonoBehaviour
{
    public float m_FadeTime = 1;

	void Start() {
        FadeEffect.Shot(gameObject, Color.black, 1, 0, m_FadeTime, true);
	}
}
