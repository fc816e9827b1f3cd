/*
 * Runs one bacterium sprite that stays idle until the face game reports it is finished, then plays
 * a presence sound at random intervals and can be caught with the scope. Once the scope has
 * lingered over it for enough frames it plays its caught animation; half a second later it blasts,
 * decrements the bacteria count on the background's CreateBacteriaScript and goes silent.
 */
using UnityEngine;

public class BacteriaScript : MonoBehaviour {
	
	
	/// <summary>
	/// Scope-to-bacterium distance, in world units, below which a frame counts toward a catch.
	/// </summary>
	private const float		distance = 0.5f;
	
	public AudioClip dieClip;
	public AudioClip scareClip;
	public AudioClip presentClip;
	
	private GameObject 	scope;
	private GameObject 	background;
	
	int 				bacteriaCount;
	
	private GameObject	soundSet;
	
	private bool	active;
	
	Game2Behaviour		game;
	
	bool bexpose;
	float preExposeTime;
	bool bexplode;
	
	int count;
	
	float	nextSoundTime;
	

	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<PackedSprite>().PlayAnim(0);
			
		
		soundSet	= GameObject.Find( "bacteriaSoundSet" );
		
		scope			= GameObject.Find( "gameScope" );
		background		= GameObject.Find( "Background" );
		
		game = (Game2Behaviour) FindObjectOfType(typeof(Game2Behaviour));
	}
	
	/// <summary>
	/// Schedules the next presence sound 3 to 8 seconds from now; for example a random 2.5 gives
	/// Time.time + 5.5.
	/// </summary>
	void setNextSoundTime() {
		nextSoundTime = Time.time + 3.0f + Random.Range(0.0f, 5.0f); 
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if ( active )
		{
			
			// The blast waits until the caught state has lasted over half a second; bexplode then
			// keeps the scope check below from catching it again.
			if ( bexpose && Time.time - preExposeTime > 0.5f )
			{
				print ("destroyed");
				gameObject.GetComponent<PackedSprite>().PlayAnim("blast");
				background.GetComponent<CreateBacteriaScript>().count--;
				
				audio.PlayOneShot(dieClip);
				bexpose = false;
				bexplode = true;
				
				// float.MaxValue puts the next presence sound out of reach, so a blasted bacterium
				// stays silent.
				nextSoundTime = float.MaxValue;
			}
		
		
			if ( Vector3.Distance ( transform.position, scope.transform.position ) < distance && !bexpose && !bexplode )
			{
				// Counts consecutive frames spent under the scope, not seconds, so the catch time
				// depends on frame rate.
				if ( ( count += 1 ) >= 5 )
				{
					gameObject.GetComponent<PackedSprite>().PlayAnim("caught");
			
					audio.PlayOneShot(scareClip);
					
					bexpose = true;
					preExposeTime = Time.time;
					count = 0;
				}
			}
			else
			{
				count = 0;
			}
			
		}
		
		// Activation happens on the frame the face game reports finished, so the scope logic above
		// first runs on the next frame.
		if ( !active )
		{
			if ( game.faceGameFinished() )
			{
				setNextSoundTime();
				active = true;
			}
		} else if ( Time.time >= nextSoundTime )
		{
			setNextSoundTime();
			audio.PlayOneShot(presentClip);
		}
	}
		
	public void MakePresentSound() {
		audio.PlayOneShot(presentClip);
	}
}
