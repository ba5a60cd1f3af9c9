using UnityEngine;

public class PlayerBumper : MonoBehaviour
{
	// 배열의 크기는 제한 범퍼량 +1
	public Material[] materials;
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Hides the bumper when count is 0 or less; otherwise picks the material for the count, the
	/// first for one bumper.
	/// </summary>
	public void SetBumperCount(int count)
	{
		NGUITools.SetActive(gameObject, ((count > 0) ? true : false));

		if (materials == null)
			return;

		Renderer[] meshes = GetComponentsInChildren<Renderer>();

		if (meshes == null || meshes.Length == 0)
			return;

		// count 1 uses materials[0]; a count beyond the array keeps the last material, and an
		// empty array would give index -1 and throw.
		int _index = Mathf.Clamp(count - 1, 0, materials.Length - 1);
		meshes[0].material = materials[_index];
	}
}
