/*
 * Pages through parallel arrays of tutorial texts and images, and shows the next and previous
 * buttons only where a further page exists. initializeTutorial resets the page counter and the
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	public string[] TutorialTexts;
	public Sprite[] TutorialImages;
	public Image TutorialImage;
	public Text TutorialText;
	public Text TutorialTagLine;
	public string[] Taglines;
	int number =0;
	public Button next; 
	public Button previous; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The parameter hides the field of the same name; both arrays are indexed with it, so both
	/// need an entry at that position.
	/// </summary>
	public void OnTutorial( int number){

		TutorialText.text = TutorialTexts[number];
		TutorialImage.sprite = TutorialImages[number];

	}

	/// <summary>
	/// num is added to the current page; for example, from page 0 a step of +1 shows page 1 and
	/// reveals the previous button.
	/// </summary>
	public void nexttutorial(int num){

		number = number + num;
		OnTutorial (number);

		if (number == 0) {
				previous.gameObject.SetActive (false);
		} else {
			previous.gameObject.SetActive (true);
		}

		if (number == TutorialTexts.Length - 1) {
				next.gameObject.SetActive (false);
		} else {
			next.gameObject.SetActive (true);
		}
		
		
	}

	/// <summary>
	/// Resets only the counter and buttons; the displayed text and image stay until the next
	/// nexttutorial call.
	/// </summary>
	public void initializeTutorial(){
		number = 0;
		next.gameObject.SetActive (true);
		previous.gameObject.SetActive (false);
	}
}
