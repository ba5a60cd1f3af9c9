/*
 * Scrolls one material's texture offset at a fixed rate, keeping the running offset in this
 * component.
 */
using UnityEngine;

public class AnimatedUVs : MonoBehaviour {
	
	Vector2 uvOffset		= Vector2.zero;
		
	public Vector2	uvAnimationRate	= Vector2.zero;
	public string	textureName		= "_MainTex";

	public int					materialIndex;
	private Renderer			mRenderer;
		
	void Awake()
	{
		mRenderer = renderer;
		
		if( mRenderer == null )
		{
			Debug.LogError( "this object is not included renderer.\nPlease include renderer or remove this script." );
			Debug.Break();
		}
	}

	void LateUpdate()
	{
		// 有効であれば
		if( mRenderer.enabled )
		{
			// A rate of (0.5, 0) gives an offset of (1, 0) after two seconds; no time accrues
			// while the renderer is disabled.
			uvOffset += (uvAnimationRate * Time.deltaTime);

			mRenderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}

}
