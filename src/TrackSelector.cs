/*
 * Drives the track detail panel: a TypeSelect button passes in track images, names and target
 * times through assigntracks, and NextTrack pages through them. For each track it shows the target
 * time, the player's best time, and how far under the target that best time is. Best times are
 * read from PlayerPrefs under the stored player name followed by the track name. The static curr
 * index is read by mechanism's lock checks and by LoadTrack, which stores the chosen name for the
 * loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackSelector : MonoBehaviour
{

    public Text trackName, tracktime;
    public Text bestTime, SaveTime;
    public Image mapImage;

    /// <summary>
    /// Set only by assigntracks, so NextTrack and LoadTrack depend on that call having run first.
    /// </summary>
    private string[] TrackNames;
    public int[] TrackTimes;

    public Sprite[] trackMaps;
    public Image left,rigt;

    public TypeSelect type_gravel,type_tarmac;


    /// <summary>
    /// Static so that mechanism can read the selected index; assigntracks resets it to 0.
    /// </summary>
    public static int curr = 0;

    void Start()
    {

        // The list starts at index 0, so there is nothing to the left.
        left.gameObject.SetActive(false);


    }

    void AssignTrack(int i)
    {
        mapImage.sprite = trackMaps[i];
        trackName.text = TrackNames[i];
        
        float time = TrackTimes[i];
        // Target times are whole seconds; for example, 135 gives 02:15, and the last field is
        // always 00.
        int seconds = ((int)time%60);
        int minutes = ((int)time/60);

        tracktime.text = "Time To Rush : " + minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + "00";
        
        // Same key that TypeSelect.GetTotalSavings reads; a key never written reads as 0.
        string savetrackstring = PlayerPrefs.GetString("NAME") + TrackNames[i];
        time = PlayerPrefs.GetFloat(savetrackstring);
        Debug.Log(savetrackstring + " time in lable:" + time);
        seconds = ((int)time%60);
        minutes = ((int)time/60);
		// Hundredths come from the fractional part; for example, 83.47 gives 01:23:47.
		int miliseconds = Mathf.RoundToInt( (time - (int) time) * 100);

		// A stored 0 means no saved run, so the best and savings fields stay blank.
		if (time != 0)
			bestTime.text = "Best Rush    : " + minutes.ToString("00") + ":" + seconds.ToString("00") +":" + miliseconds.ToString("00");
        else
			bestTime.text = "Best Rush    : " ;
		
        if(time!=0)
        {
            savetrackstring = PlayerPrefs.GetString("NAME") + TrackNames[i];
            // Savings is target minus best; for example, a target of 120 and a best of 95.5 give
            // 00:24:50.
            time = TrackTimes[i] - PlayerPrefs.GetFloat(savetrackstring);
            Debug.Log("Time " + savetrackstring + " :" + time);
            seconds = ((int)time%60);
            minutes = ((int)time/60);

            miliseconds = Mathf.RoundToInt((time-(int)time) * 100);

			SaveTime.text = "Savings      : " + minutes.ToString("00") + ":" + seconds.ToString("00")+":" + miliseconds.ToString("00");
        }
        else
        {
			SaveTime.text = "Savings      : ";
        }

    }
    
    /// <summary>
    /// side is added to curr, and the track changes only when the result is a valid index.
    /// </summary>
    public void NextTrack(int side)
    {
        int newc = curr + side;
        if (newc >= 0 && newc < TrackNames.Length)
        {
            curr = newc;
            AssignTrack(curr);
        }

        left.gameObject.SetActive(true);


        // Right arrow hides on the last track and left arrow on the first; in between both show.
        if (newc== TrackNames.Length - 1)
        {
            rigt.gameObject.SetActive(false);
        }
        else
        {
            if (newc == 0)
            {
                left.gameObject.SetActive(false);
                rigt.gameObject.SetActive(true);
            }
            else {
                rigt.gameObject.SetActive(true);
                left.gameObject.SetActive(true);
            }
        }
    }

    public void LoadTrack()
    {
        // The loading screen looks up this name in its own list to pick the images and the scene
        // to load.
        GameSettings.trackname = TrackNames[curr];

        Application.LoadLevel("loadingscreen");
    }


    /// <summary>
    /// Each type recomputes its savings from PlayerPrefs on every call.
    /// </summary>
    public float GetTotalSavingsAllTracks()
    {
        return type_gravel.GetTotalSavings() + type_tarmac.GetTotalSavings();
         
    }

    /// <summary>
    /// Entry point from TypeSelect: it resets to the first track, hides the left arrow, and also
    /// hides the right arrow when there is only one track.
    /// </summary>
    public void assigntracks(Sprite[] trackiamges, string[] tracknames , int[] timetobeat)
    {
        TrackNames = tracknames;
        trackMaps = trackiamges;

        TrackTimes = timetobeat;
        curr = 0;
        AssignTrack(curr);
        left.gameObject.SetActive(false);
        rigt.gameObject.SetActive(true);

        if (TrackNames.Length == 1)
        {
            rigt.gameObject.SetActive(false);
        }
            
    }
}
