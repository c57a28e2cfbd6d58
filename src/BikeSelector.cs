/*
 * Drives a sliding bike picker: the selector moves 20 units along x per bike index, while three
 * sliders and two texts show the chosen bike's stats. NextBike changes the index, updates the
 * arrow images and stores the choice in GameSettings.selectedbike, and Update then eases the
 * position toward target. initializebike sends it back to originalPost at high speed, and Update
 * drops the speed to 4 on arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeSelector : MonoBehaviour
{
	private void Start()
	{
		this.AssignProperties(this.bikes[this.activeBike].GetComponent<BikeProperties>());
		this.Leftbtn.gameObject.SetActive(false);
		this.originalPost = base.transform.position;
		this.source = base.GetComponent<AudioSource>();
		if (this.bikes.Length > 1)
		{
			this.Righbtn.gameObject.SetActive(true);
		}
		else
		{
			this.Righbtn.gameObject.SetActive(false);
		}
	}

	public void NextBike(int side)
	{
		if (side > 0)
		{
			// The index moves only if it stays inside the array; with 3 bikes at index 2, side 1
			// gives 3 and nothing moves.
			if (side + this.activeBike < this.bikes.Length)
			{
				this.move = true;
				this.activeBike += side;
				this.source.Play();
				// Index 2 gives target (-40, 0, 0).
				this.target = new Vector3(-this.activeBike * 20, 0f, 0f);
				this.AssignProperties(this.bikes[this.activeBike].GetComponent<BikeProperties>());
				this.Leftbtn.gameObject.SetActive(true);
				if (this.activeBike == this.bikes.Length - 1)
				{
					this.Righbtn.gameObject.SetActive(false);
				}
				this.bikenametext.text = this.bikenames[this.activeBike];
			}
		}
		else if (side + this.activeBike > -1)
		{
			// Runs for any side of zero or less, as long as the new index is not negative; side 0
			// keeps the index but still replays the sound and restarts the move.
			this.move = true;
			this.activeBike += side;
			this.source.Play();
			this.target = new Vector3(-this.activeBike * 20, 0f, 0f);
			this.Righbtn.gameObject.SetActive(true);
			this.AssignProperties(this.bikes[this.activeBike].GetComponent<BikeProperties>());
			if (this.activeBike == 0)
			{
				this.Leftbtn.gameObject.SetActive(false);
			}
			this.bikenametext.text = this.bikenames[this.activeBike];
		}
		// Also runs when no move happened, which rewrites the current index.
		GameSettings.selectedbike = this.activeBike;
	}

	private void Update()
	{
		if (this.move)
		{
			// Each frame covers the deltaTime*movSpeed share of the remaining gap, so the move
			// eases out and the 0.1 check ends it.
			base.transform.position = Vector3.Lerp(base.transform.position, this.target, Time.deltaTime * this.movSpeed);
			if (Vector3.Distance(base.transform.position, this.target) < 0.1f)
			{
				this.move = false;
				this.movSpeed = 4f;
			}
		}
	}

	private void AssignProperties(BikeProperties props)
	{
		this.speed.value = props.speed;
		this.handling.value = props.handling;
		this.acc.value = props.acceleration;
		this.bikename.text = props.bikename;
		this.bikeinfo.text = props.discription;
	}

	/// <summary>
	/// With movSpeed 200 at 60 fps, t is about 3.3; Lerp clamps it to 1, so the selector reaches
	/// originalPost on the first frame.
	/// </summary>
	public void initializebike()
	{
		GameSettings.selectedbike = 0;
		this.move = true;
		this.activeBike = 0;
		this.movSpeed = 200f;
		this.target = this.originalPost;
	}

	/// <summary>
	/// The stats follow activeBike, but the name text is always taken from bikenames[0].
	/// </summary>
	public void setrightbuttion()
	{
		if (this.bikes.Length > 1)
		{
			this.Righbtn.gameObject.SetActive(true);
		}
		else
		{
			this.Righbtn.gameObject.SetActive(false);
		}
		this.AssignProperties(this.bikes[this.activeBike].GetComponent<BikeProperties>());
		this.bikenametext.text = this.bikenames[0];
	}

	public float movSpeed = 1f;

	public GameObject[] bikes;

	public Slider speed;

	public Slider handling;

	public Slider acc;

	public Image Righbtn;

	public Image Leftbtn;

	public Text bikenametext;

	private int activeBike;

	private bool move;

	private Vector3 target;

	public string[] bikenames;

	/// <summary>
	/// Set in Start to the selector's starting position and used as the return point by
	/// initializebike.
	/// </summary>
	public Vector3 originalPost;

	public Text bikename;

	public Text bikeinfo;

	private AudioSource source;
}
