/*
 * Holds the game quality setting in memory and keeps it in PlayerPrefs; the constructor loads it
 * and SavePlayOptionAll writes it back.
 */
using UnityEngine;

public class PlayOption
{
  //-------------------------------------

  public PlayOption()
  {
    LoadPlayOptionAll();    
  }
  
  //-------------------------------------

  public enum eQuality : int
  {
    PlayQuality = -2,
    None=-1,
    Default=0,    
    Low,
    High,

    End,
  }

  //----------------------------
  // 게임 퀄리티

  eQuality m_Quality;

  
  public eQuality quality {
      get { return m_Quality; }
      set { m_Quality = value; }
  }

  
  
  public bool SaveQuality ()
  {
      // The key is the enum member name "PlayQuality", the same key the load uses, and the value
      // is stored as its int.
      PlayerPrefs.SetInt (eQuality.PlayQuality.ToString (), (int)quality);
      return true;
  }

  // 전체 저장
  public void SavePlayOptionAll()
  {
      SaveQuality();
  }
  
  // 전체 불러오기
  void LoadPlayOptionAll()
  {
      // With no saved value, quality starts at Default.
      quality = (eQuality)PlayerPrefs.GetInt (eQuality.PlayQuality.ToString (), (int)eQuality.Default);
  }
  
}
