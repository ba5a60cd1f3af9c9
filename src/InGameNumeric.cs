/*
 * Registers itself with the player on Start. On request it spawns a number display unit on the UI
 * layer, parents it under this object, and initializes it with a type, value and target.
 */
using UnityEngine;

public class InGameNumeric : MonoBehaviour
{
    public GameObject inGameNemericUnit;

    void Awake()
    {}

    void Start()
    {
        Player.instance.numeric = this;
    }
    
    void Update()
    {}

    //Setting
    public void SetNumerick ( InGameNumericUnit.NumericType type, int num, GameObject transObject )
    {
        GameObject unitObject =  Instantiate( inGameNemericUnit  ) as GameObject;
        unitObject.layer = LayerMask.NameToLayer( "UI" );
        GOStatic.SetParent( unitObject, gameObject );
        unitObject.GetComponent<InGameNumericUnit>().Init( type, num, transObject );
    }
}
