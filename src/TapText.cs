/*
 * Makes the attached Text pulse endlessly, tweening its color from fully transparent to its own
 * color and back with a sine ease every 1.5 seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TapText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Text>().DOColor(new Color(10f,10f,10f,0f),1.5f).From().SetEase(Ease.InOutSine).SetLoops(-1,LoopType.Yoyo);
	}
	
}
