/*
 * Copies a subclass-supplied string into textValue at Start and on each Refresh.
 */
using UnityEngine;

public abstract class UI_Text : NGUI_Text {
	protected abstract string text { get; }
	
	void Awake() {
	}
	
	void Start() {
		Refresh();
	}
	
	public void Refresh() {
		textValue = text;
	}
}
