/*
 * Holds one package choice on a Unity object. Package1 starts at 1, so GotYaThunder is 21 and
 * MAX_COUNT_PACKAGE is 22.
 */
using UnityEngine;

public class EventPackage : MonoBehaviour
{
	public enum eSelectType
	{
		Package1 = 1,
		Package2,
		Package3,
		Package4,
		Package5,
		Package6,
		Package7,
		Package8,
		Package9,
		Package10,
		Package11,
		Package12,
		Package13,
		Package14,
		Package15,
		GotYaCyclone,
		GotYaHurricane,
		GotYaPhoenix,
		GotyaHeavySuricar,
		GotYaSuperEmperor,
		GotYaThunder,
		MAX_COUNT_PACKAGE
	}

	/// <summary>
	/// Keeps the end value until something else sets it, for example the Inspector.
	/// </summary>
	public eSelectType selectPackage = eSelectType.MAX_COUNT_PACKAGE;

	// Use this for initialization
	void Start()
	{
	}
}
