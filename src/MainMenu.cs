/*
 * Holds an animator reference for the menu screen; Start and Update do nothing.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
		public Animator screenAnim;
		
		void Start () {
		}
	
		void Update () {
		
		}

}
