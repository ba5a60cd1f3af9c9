/*
 * Opens a single record popup that lists the player's lifetime statistics. Create first destroys
 * any popup held in the static currentRecord, then instantiates the prefab, puts it under the
 * object tagged "Popup", stores the new component and fills it through SetData. SetData pairs a
 * localized title with a value read from CRSystem for each of 22 numbered rows, writing both
 * through the LocalizePool found in Awake. ReleaseObject, which both Create and OnExit call,
 * destroys the stored popup and clears the reference, so at most one record popup is tracked at a
 * time.
 */
using UnityEngine;

public class MyRecord : MonoBehaviour 
{
  /// <summary>
  /// Holds the popup that Create made last; ReleaseObject uses it to find what to destroy.
  /// </summary>
  static MyRecord    currentRecord;
  LocalizePool       local;
  
  //-------------------------------------------------------------
  
  void Awake()
  {
    // Finds and initializes the LocalizePool once; SetData writes every row through it, so it must
    // be set before Create calls SetData.
    if( local == null ) {
      local = GetComponent<LocalizePool>();
      local.Init();
    }
  }
  
  void Start () 
  {   
  } 

  //-------------------------------------------------------------
  
  public static MyRecord Create()
  {
    // 해당 인스턴스가 이미 있다면 강제 삭제한다.
    ReleaseObject();

    // The prefab is loaded from Resources by path, so it must sit under a Resources folder at
    // UI/Prefabs/MyRecord.
    GameObject dialog    = (GameObject)GameObject.Instantiate( Resources.Load( "UI/Prefabs/MyRecord" ) );
    GameObject parent    = GameObject.FindGameObjectWithTag("Popup");
            
    // Without a "Popup" object the dialog keeps its instantiated root transform; with one, it is
    // placed at the parent's origin at local z -5, unrotated and at unit scale.
    if( parent != null ) {
      dialog.transform.parent        = parent.transform;
      dialog.transform.localPosition = new Vector3( 0, 0, -5 );
      dialog.transform.localRotation = Quaternion.identity;
      dialog.transform.localScale    = Vector3.one;              
    }

    var record = dialog.GetComponent<MyRecord>();

    // Stored before SetData so that a later ReleaseObject can find this popup.
    currentRecord = record;

    record.SetData();

    return record;
  }

  //-------------------------------------------------------------
  
  private void SetData()
  {
    //------------
    string text = Localization.instance.Get("RecordDistance");
    // Row n writes a localized title to "n_Title_Label" and a CRSystem value to "n_Value_Label",
    // for n from 0 to 21. Each value is shown with plain ToString, so a maxDistance of 1234 shows
    // as "1234". The empty object array gives SetLabel no extra arguments.
    local.SetLabel("0_Title_Label", text, new object[0]);
    local.SetLabel("0_Value_Label", CRSystem.instance.maxDistance.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordTotalDistance");
    local.SetLabel("1_Title_Label", text, new object[0]);
    local.SetLabel("1_Value_Label", CRSystem.instance.totalDistance.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordMaxSpeed");
    local.SetLabel("2_Title_Label", text, new object[0]);
    local.SetLabel("2_Value_Label", CRSystem.instance.maxSpeed.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordMaxGold");
    local.SetLabel("3_Title_Label", text, new object[0]);
    local.SetLabel("3_Value_Label", CRSystem.instance.maxGold.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordMaxCombo");
    local.SetLabel("4_Title_Label", text, new object[0]);
    local.SetLabel("4_Value_Label", CRSystem.instance.maxCombo.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordTotalCombo");
    local.SetLabel("5_Title_Label", text, new object[0]);
    local.SetLabel("5_Value_Label", CRSystem.instance.totalCombo.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordMaxScore");
    local.SetLabel("6_Title_Label", text, new object[0]);
    local.SetLabel("6_Value_Label", CRSystem.instance.maxScore.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordMaxPoint");
    local.SetLabel("7_Title_Label", text, new object[0]);
    local.SetLabel("7_Value_Label", CRSystem.instance.maxPoint.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordGoldAmt");
    local.SetLabel("8_Title_Label", text, new object[0]);
    local.SetLabel("8_Value_Label", CRSystem.instance.goldAmt.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordGoldUse");
    local.SetLabel("9_Title_Label", text, new object[0]);
    local.SetLabel("9_Value_Label", CRSystem.instance.goldUse.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordPlayCount");
    local.SetLabel("10_Title_Label", text, new object[0]);
    local.SetLabel("10_Value_Label", CRSystem.instance.totalPlayCount.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordCrachCount");
    local.SetLabel("11_Title_Label", text, new object[0]);
    local.SetLabel("11_Value_Label", CRSystem.instance.crashCount.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordMaxSpeedCrashCount");
    local.SetLabel("12_Title_Label", text, new object[0]);
    local.SetLabel("12_Value_Label", CRSystem.instance.maxSpeedCrashCount.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordTotalCarDestroyCount");
    local.SetLabel("13_Title_Label", text, new object[0]);
    local.SetLabel("13_Value_Label", CRSystem.instance.totalCarDestroyCount.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordJumpCount");
    local.SetLabel("14_Title_Label", text, new object[0]);
    local.SetLabel("14_Value_Label", CRSystem.instance.jumpCount.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordItem1Use");
    local.SetLabel("15_Title_Label", text, new object[0]);
    local.SetLabel("15_Value_Label", CRSystem.instance.item1Use.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordItem2Use");
    local.SetLabel("16_Title_Label", text, new object[0]);
    local.SetLabel("16_Value_Label", CRSystem.instance.item2Use.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordItem3Use");
    local.SetLabel("17_Title_Label", text, new object[0]);
    local.SetLabel("17_Value_Label", CRSystem.instance.item3Use.ToString(), new object[0]);

    //------------
    text = Localization.instance.Get("RecordItem4Use");
    local.SetLabel("18_Title_Label", text, new object[0]);
    local.SetLabel("18_Value_Label", CRSystem.instance.item4Use.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordItem5Use");
    local.SetLabel("19_Title_Label", text, new object[0]);
    local.SetLabel("19_Value_Label", CRSystem.instance.item5Use.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordItem6Use");
    local.SetLabel("20_Title_Label", text, new object[0]);
    local.SetLabel("20_Value_Label", CRSystem.instance.item6Use.ToString(), new object[0]);
    
    //------------
    text = Localization.instance.Get("RecordItem7Use");
    local.SetLabel("21_Title_Label", text, new object[0]);
    local.SetLabel("21_Value_Label", CRSystem.instance.item7Use.ToString(), new object[0]);
  }

  //-------------------------------------------------------------
  
  void OnExit()
  {
    // Closing goes through the static ReleaseObject, which destroys whatever popup currentRecord
    // holds.
    ReleaseObject();
  }

  public static void ReleaseObject()
  {
    // When nothing is stored this is a no-op, so Create can call it the first time it runs.
    if( currentRecord == null ) {
      return;
    }
    
    // DestroyImmediate removes the object at once rather than at the end of the frame, so the old
    // popup is gone before Create instantiates a new one.
    GameObject.DestroyImmediate( currentRecord.gameObject );
    currentRecord = null;
  }
}
