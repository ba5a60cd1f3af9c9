/*
 * Looks up child UILabel and UILocalize components by GameObject name, using pools that are built
 * lazily on first access. Init builds both pools up front. SetLabel formats text directly into a
 * label, while SetLocalize swaps a localization key and then formats the localized result; a name
 * that is missing is logged as a warning.
 */
using System;
using System.Collections;
using UnityEngine;

public class LocalizePool : MonoBehaviour
{
	/// <summary>
	/// Both pools map a GameObject name to its component; when names repeat, a warning is logged
	/// and the last component found wins.
	/// </summary>
	private Hashtable localPool;
	private Hashtable labelPool;
	

    /// <summary>
    /// These serialized arrays are replaced by the child components found when each pool is first
    /// built.
    /// </summary>
    [SerializeField] public UILabel[] label;
	[SerializeField] public UILocalize[] localize;


    public static Localization CreateLocalizeObject()
    {
        Localization	localize = Localization.instance;
		// Called from Start, so every LocalizePool that starts sets the shared Localization
		// language to this string table.
		localize.currentLanguage = "StringTable/tb_systemtext";

        return localize;
	}

    void Start()
    {
        CreateLocalizeObject();
    }

	public void	Init() {
		CreateLocalizePool();
		CreateLabelPool();
	}
	
	private void CreateLocalizePool() {
		// Each pool is built only once, so children added afterwards are never found.
		if(localPool == null) {
			localPool = new Hashtable();
			InitLocalize();
		}
	}
	
	private void CreateLabelPool() {
		if(labelPool == null) {
			labelPool = new Hashtable();
			InitLabel();
		}
	}
	
	
	private void InitLocalize() {
		localize = this.GetComponentsInChildren<UILocalize>();
		
		foreach(UILocalize local in localize) {
			if(localPool.Contains(local.name)) {
				Debug.LogWarning("[LocalizePool::Start] Same is Localize Label Name!(" + local.name + ")Excute GameObject : " + this.name);
			}
			localPool[local.name] = local;
		}
	}
	
	private void InitLabel() {
		label = this.GetComponentsInChildren<UILabel>();

		foreach(UILabel l in label) {
			if(labelPool.Contains(l.name)) {
				Debug.LogWarning("[LocalizePool::Start] Same is Label Name!(" + l.name + ")Excute GameObject : " + this.name);
			}
			labelPool[l.name] = l;
		}
	}
	
	public UILabel GetLabel(string name) {
		CreateLabelPool();
		if( labelPool.Contains(name) ) {
			return (UILabel) labelPool[name];
		}
		return null;
	}
	
	public UILocalize GetLocalize(string name) {
		CreateLocalizePool();
		if( localPool.Contains(name) ) {
			return (UILocalize) localPool[name];
		}
		return null;
	}
	
	public void SetLabelActive(string name, bool flag) {
		CreateLabelPool();
		if( labelPool.Contains(name) ) {
			UILabel	label = (UILabel) labelPool[name];
			// A name that is not in the pool is ignored without a warning.
			NGUITools.SetActiveSelf(label.gameObject, flag);
		}
	}
	
	public void SetLabel(string name, string comment, params object[] param) {

		CreateLabelPool();

		UILabel	label = GetLabel(name);
		
		if( label != null ) {
			label.text = string.Format(comment, param);
		} else {
			Debug.LogWarning("[LocalizePool::SetLabel] Not Find label : " + name);
		}

	}
	
	public void SetLocalize(string name, string key, params object[] param) {
		
		CreateLocalizePool();

		UILocalize local = GetLocalize(name);

		UILabel label = GetLabel(name);
		
		if( local != null && label != null ) {
			local.key  = key;
			local.Localize();

			// Localize first rewrites the label text from the new key, and that localized text is
			// then used as the format string.
			label.text = string.Format( label.text, param );

		} else {
			Debug.LogWarning("name : " + name + "Not find");
		}
	}
	
	public void SetColor(string name, Color color) {
		
		CreateLocalizePool();
		
		UILabel	label = GetLabel(name);
		
		if( label != null ) {
			label.color = color;
		} else {
			Debug.LogWarning("[LocalizePool::SetColor] Not Find label : " + name);
		}

	}
}
