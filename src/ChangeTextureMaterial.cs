/*
 * Puts one of a list of materials on the first SkinnedMeshRenderer in this object's children,
 * chosen by index or at random, on Start or when SetMaterial is called.
 */
using UnityEngine;

public class ChangeTextureMaterial : MonoBehaviour {
	
	public bool isRandomSelect;
	
	public int selectTexure;
	
	public Material[] materials; 
	
	
	// Use this for initialization
	void Start () {
		
		SetMaterial(selectTexure);
	
	}
	
	public void SetMaterial(int index)
	{
		if(materials == null || materials.Length == 0)
		{
			return;
		}
		
		// An index outside the array leaves everything unchanged; with three materials, 5 or -1
		// returns here.
		if(index < 0 || materials.Length <= index)
		{
			return;
		}
		
		selectTexure = index;
		
		SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		
		if(renderers != null && renderers.Length > 0)
		{
			if(isRandomSelect)
			{
				selectTexure = CustomRandom.Range(0, materials.Length);
			}
			else
			{
				if(selectTexure < 0 || materials.Length <= selectTexure)
				{
					Debug.LogWarning("not available texture index! (" + selectTexure + ")");
					selectTexure = 0;
				}
			}	
			
			renderers[0].material = materials[selectTexure];		
		}

	}
	
}
