/*
 * Fills an unlock panel each time it is enabled, using gameSettings.trackLevel as the index into
 * the track and bike name and image arrays. At level 5 the track panel is hidden and the crf250R
 * object is shown instead. At level 4 the bike panel is hidden, and ShowBike then deactivates the
 * whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockMechanism : MonoBehaviour {

    public GameSettings gameSettings;
    public GameObject trackPanel,bikePanel;

    public GameObject crf250R;

    public string[] trackNames,bikeNames;
    public Sprite[] trackImages,bikeImages;


    public Text txtTrackName,txtBikeName;
    public Image imgTrack, imgBike;
    


	void OnEnable () {
        if(gameSettings.trackLevel == 5 )
        {
            trackPanel.SetActive(false);
            crf250R.SetActive(true);
        }
        else
        {
            trackPanel.SetActive(true);
        }
        // Shows the next track only when the level is a valid index; past the end the track panel
        // is hidden.
        if (trackNames.Length > gameSettings.trackLevel)
        {
            txtTrackName.text = trackNames[gameSettings.trackLevel];
            imgTrack.sprite = trackImages[gameSettings.trackLevel];
        }
        else
        {
            trackPanel.SetActive(false);
        }
        Debug.Log("track level " + gameSettings.trackLevel);
		// This bound is >=, so a level equal to trackNames.Length still indexes bikeNames and
		// bikeImages, which must be long enough for it.
		if (trackNames.Length >= gameSettings.trackLevel)
        {
            if (gameSettings.trackLevel != 4)
            {
                Debug.Log("track level " + gameSettings.trackLevel);
                txtBikeName.text = bikeNames[gameSettings.trackLevel];

                imgBike.sprite = bikeImages[gameSettings.trackLevel];
            }
            else
            {
                Debug.Log("....................");
                bikePanel.SetActive(false);
            }
        }
        else
        {
            bikePanel.SetActive(false);
        }

	}

    /// <summary>
    /// Reveals the bike panel, except at level 4, where the whole object is deactivated.
    /// </summary>
    public void ShowBike()
    {
        if (gameSettings.trackLevel != 4)
        {
            bikePanel.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }    
}
