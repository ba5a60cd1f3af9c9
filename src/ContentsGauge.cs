/*
 * Percentage gauge whose bar and label stay hidden after init until the first ScrollBarNumeric
 * call, which reveals them.
 */
using UnityEngine;

public class ContentsGauge : MonoBehaviour {
	
	public UIScrollBar increaseBar;
	
	public UILabel gaugeText; 	 
	
	public bool bNumericTest = false;
	
	void Update () {
		
	}
	
	public void init(){
		increaseBar.alpha = 0;
		gaugeText.alpha = 0;
	}
	
	public float ScrollBarNumeric(float _maxNum){
		
		if(bNumericTest == false ){
			bNumericTest = true;
			increaseBar.alpha = 1;
			gaugeText.alpha = 1;
		}
		
		//증가처리 
		
		increaseBar.barSize = _maxNum;
		
		// Truncates toward zero: a bar size of 0.456 shows "45%".
		gaugeText.text = ((int)(increaseBar.barSize*100)).ToString() + "%";
		
		return increaseBar.barSize;
	}	
}
