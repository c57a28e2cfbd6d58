/*
 * Runs once when the loading scene starts. It finds GameSettings.trackname in TrackTextNames,
 * shows that track's image and the selected bike, and picks a random tip. The name "MainMenu"
 * loads the menu with only the home image shown; any other name loads the scene at the matching
 * index of tracknames. Bike entries hold the gravel bikes first, so tracks beyond the gravel count
 * shift the bike index by GravelBikeCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingscreen : MonoBehaviour {
		public string[] tracknames;
		public Sprite[] trackiamges;
		public Image selectedtrack;
		
		public string[] bikenames;
		public Sprite[] bikeimages;
		public Text TrackName;
		public Text BikeName;
		public Image bikeimage;
		public int GravelTrackCount;
		public int GravelBikeCount;
	    public Text tip;
	    public string[] TrackTextNames;
	    public GameObject bike, track;
	    public Image homeimage;

	string[] tips =new string[] {"Let’s Race! Press A to ACCELERATE & Press B to BREAK",
	"Moderating speed at corners is important! Release A to DECELERATE while taking a turn.",
	"Graphics Settings Can Be Changed. Switch between HIGH & LOW graphics for improved results.",
	"Control Type Can Be Changed. GYROSCOPE or JOYSTICK? Pick what suits you best.",
	"Accelerate to tilt nose UP while on air & Brake to tilt nose DOWN while on air.",
	"Press RESET if the bike is stuck on the ground, you have blown a tire.",
	"Brake to SLOWDOWN when approaching bunny jumps.",
	"The bike will automatically reset if you are OFF-ROAD for more than 2 seconds.",
	"UNLOCK superior bikes by beating the clock.",
	"Faster you complete a race, the bigger your TIME BANK. Time Is Money! "
	};

	/// <summary>
	/// Stays 0 when no name matches, so an unmatched track name loads tracknames[0].
	/// </summary>
	int selectedTrackInt=0;

	void Start () {
		// Everything starts hidden except the home image, and a matching track name reverses this.
		bike.SetActive(false);
		track.SetActive(false);
		homeimage.gameObject.SetActive(true);


			int i = 0;
		      // TrackTextNames, trackiamges and tracknames are parallel: the position of the match
		      // indexes all three.
		      foreach (string currentTrackName in TrackTextNames)
		      {
		          if (currentTrackName == GameSettings.trackname)
		          {
		          	selectedTrackInt = i;
		            bike.SetActive(true);
					track.SetActive(true);
					homeimage.gameObject.SetActive(false);

				selectedtrack.sprite = trackiamges[i];
				TrackName.text = GameSettings.trackname;

				// Tracks at GravelTrackCount or above use the second block of bikes; for example,
				// with 5 gravel tracks and 5 gravel bikes, track 6 with selected bike 1 shows bike
				// entry 6.
				if(i > (GravelTrackCount-1)) {
					bikeimage.sprite = bikeimages[GravelBikeCount +GameSettings.selectedbike];
					BikeName.text = bikenames[GravelBikeCount + GameSettings.selectedbike];
				} else {
					bikeimage.sprite = bikeimages[GameSettings.selectedbike];
					BikeName.text = bikenames[GameSettings.selectedbike];
				}


		          }
		          i ++;
		      }

		      // With int arguments Random.Range excludes the upper bound, so every result is a
		      // valid tip index.
		      int tipIndex = Random.Range(0, tips.Length);
		      Debug.Log(tipIndex);
		      tip.text = "Tip: "+tips[tipIndex];

		      // LoadLevel.Home sets this value, so the menu is reached through this screen.
		      if (GameSettings.trackname == "MainMenu") {
				Application.LoadLevel("MainMenu");
		      }

		      else {
				// The scene name comes from tracknames, not from the display name matched above.
				Application.LoadLevel(tracknames[selectedTrackInt]);		      	
		      }
	}
	
	void Update () {

	}
}
