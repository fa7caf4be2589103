/*
 * Stretches the optional Soon label across the canvas width and forwards mission group changes to
 * LevelsManager unchanged.
 */
using UnityEngine;
using MaterialUI;
using ArabicSupport;
using UnityEngine.UI;

public class MapController : MonoBehaviour {
	LevelsManager LevelsMngr;
	Canvas MainCanvas;
	public Text Soon;

	// Use this for initialization
	void Start () {
		LevelsMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<LevelsManager> ();
		MainCanvas = GameObject.FindGameObjectWithTag ("MainCanvas").GetComponent<Canvas> ();
		if(Soon != null){
			// pixelRect is in screen pixels, so dividing by scaleFactor gives canvas units. 2160
			// pixels at scale 2 give width 1080: a 1080 by 100 label at local x 540.
			float width = MainCanvas.pixelRect.width / MainCanvas.scaleFactor;
			Soon.rectTransform.sizeDelta = new Vector2 (width, 100);
			Soon.rectTransform.localPosition = new Vector3 ((width*0.5f), Soon.rectTransform.localPosition.y,Soon.rectTransform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ChangeMissionGroup(int id){
		LevelsMngr.ChangeMissionGroup (id);
	}
}
