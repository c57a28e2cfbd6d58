/*
 * Represents one track type's button. Clicking it hands this type's track images, names and target
 * times to the TrackSelector on trackdetial. The class also totals the target times and the
 * player's savings across its tracks.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeSelect : MonoBehaviour {
	public Sprite[] trackimages;
	public string[] tracknames;
	public int[] timetobeat;
		public GameObject trackdetial;

	void Start () {
				Button button = GetComponent<Button>();
				// The click listener is added in code, so it doesn't depend on Inspector wiring.
				button.onClick.AddListener(()=> runner());
		}

	public float GetTotalTime(){

		float total = 0;

		for (int i=0; i<timetobeat.Length; i++) {

			total = total + timetobeat[i];
		}

		return total;
	}

	public float GetTotalSavings()
	{
		float total = 0;
		float savings = 0;
		
		for (int i = 0; i < timetobeat.Length; i++)
		{
			string savetrackstring = PlayerPrefs.GetString("NAME") + tracknames[i];
			float time = PlayerPrefs.GetFloat(savetrackstring);
			// Savings per track is the target minus the saved best, rounded to hundredths; for
			// example, 90 - 72.456 = 17.544 becomes 17.54.
			savings = timetobeat[i] - time;

			savings = Mathf.RoundToInt(savings * 100) / 100f;
			Debug.Log(savings);
			// A stored 0 means the track was never finished, so that track adds nothing.
			if (time > 0)
			{
				total = total + savings;

				Debug.Log("savings : " + tracknames[i] + " : " + total);
			}

			
			
		}

		return total;
	}


	void runner() {

                trackdetial.GetComponent<TrackSelector>().assigntracks(trackimages,tracknames,timetobeat);

		}
}
