/*
 * Drives one enemy. After a random start delay, and once the player is found by tag, each frame
 * while Health is above zero it picks between engaging, growing suspicious or standing down, based
 * on distance and a sight ray. Engaging turns the enemy toward the player and starts the JustFire
 * coroutine, which loops animator states while isEngage holds. The Animator bools isFiring,
 * suspicious and crouch are its main output. FireAtPlayer, MuzzleClose, openFire and FireClose
 * switch the first two children of Bullet on and off.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour {

	Transform Player;
	public GameObject BulletInstance;
	private float PlayerDistance;
	public bool isFire;
	/// <summary>
	/// isEnemySpoted guards the JustFire starts in EnemyAIDesign, and JustFire clears it when its
	/// loop ends.
	/// </summary>
	bool isEngage , isEnemySpoted;
	Quaternion Rotation;
	[HideInInspector]
	public float Health;
	public GameObject BodyCollider , HeadCollider;
	public GameObject EYE , Bullet;
	bool isDelayOver;
	public GameObject[] ItemsGenerationOnDeath;

	void Awake()
	{
		isDelayOver = false;
		// With no parent, the enemy moves and rotates in world space on its own.
		transform.parent = null;
	}
	// Use this for initialization
	void Start () {
		// Each enemy draws its own wait of 0 to 2.5 seconds, so enemies spawned together start
		// their AI at different times.
		float timeSeconds = Random.Range (0f, 2.5f);
		Invoke ("EndRandomDelay", timeSeconds);
		// This runs only once, 1 second in. If nothing is tagged Player then, Player stays null
		// and Update never runs the AI.
		Invoke ("FindPlayer" , 1f);
		Health = 100;
		isFire = false;
		isEnemySpoted = false;
	}
	private void EndRandomDelay()
	{
		isDelayOver = true;
	}
	void FindPlayer()
	{
		Player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	// Update is called once per frame
	void Update () {
		if (Player != null) {
			PlayerDistance = Vector3.Distance (Player.transform.position, transform.position);
		}
		if(Health > 0.0f && Player != null && isDelayOver)
		{
			EnemyAIDesign ();
		}
	}
	void EnemyAIDesign()
	{
		// isFire forces engagement at any distance and skips the sight check below.
		if (isFire) {
			LookToPlayer ();
			isEngage = true;
			if (!isEnemySpoted) {
				StartCoroutine (JustFire ());

			}
			isEnemySpoted = true;
		}
		else if (PlayerDistance < 50.0f)
		{
			if (PlayerDistance < 10.0f)
			{
				LookToPlayer ();
				isEngage = true; 
				if (!isEnemySpoted) {
					StartCoroutine (JustFire ());

				}
				isEnemySpoted = true;
			} else {
				// Aims from EYE at a point 1.5 units above the player's origin. The ray below
				// reaches at most 50 units, the same as the outer range.
				Vector3 fwd = Player.transform.position+new Vector3(0.0f,1.5f,0.0f) - EYE.transform.position;
				Debug.DrawRay (EYE.transform.position, fwd * 100.0f, Color.green);
				StartCoroutine (Suspicious ());
				LookToPlayer ();
				RaycastHit hit;

				if (Physics.Raycast (EYE.transform.position, fwd, out hit, 50.0f)) {
					Debug.DrawLine (EYE.transform.position, hit.point, Color.red);
					if (hit.collider.gameObject.tag == "Player") {
							if (PlayerDistance < 25.0f) {
							LookToPlayer ();
							isEngage = true; 
							if (!isEnemySpoted) {
								StartCoroutine (JustFire ());

								isEnemySpoted = true;
							
							}
						} else if (PlayerDistance >= 20.0f && PlayerDistance <= 50.0f) {
							if (Player.gameObject.GetComponent<vp_FPInput> ().isCrouch) {
								if (!isEnemySpoted) {
									StartCoroutine (Suspicious ());
								}
							} else if (isFire) {
								LookToPlayer ();
							}
							if (!isEnemySpoted) {
								StartCoroutine (JustFire ());
							}
						}
					} else if(hit.collider.gameObject.tag != "Player") {
						// Something other than the player blocks the ray first, so the enemy drops
						// its engagement flags and shows only the suspicious pose.
						isEngage = false;
						isEnemySpoted = false;
						StopCoroutine (SuspiciousAndFire ());
						StopCoroutine (Suspicious ());
						StopCoroutine (JustFire ());
						GetComponent<Animator> ().SetBool ("isFiring", false);
						GetComponent<Animator> ().SetBool ("suspicious", true);
						GetComponent<Animator> ().SetBool ("crouch", false);
					}
				}
			}
		} else {
			// Ends the engagement; JustFire stops at its next check.
			isEngage = false;
			GetComponent<Animator> ().SetBool ("isFiring", false);
			GetComponent<Animator> ().SetBool ("suspicious", false);
			GetComponent<Animator> ().SetBool ("crouch", false);
		}
	}
	/// <summary>
	/// Sets suspicious now, and SuspiciousAndRelax clears it 5 seconds later, 10 seconds in all.
	/// </summary>
	IEnumerator Suspicious()
	{
		GetComponent<Animator> ().SetBool ("suspicious", true);
		yield return new WaitForSeconds (5f);
		StartCoroutine (SuspiciousAndRelax ());
	}
	IEnumerator SuspiciousAndFire()
	{
		GetComponent<Animator> ().SetBool ("suspicious", true);
		yield return new WaitForSeconds (5f);
		isEngage = true;
		StartCoroutine (JustFire ());
	}
	IEnumerator SuspiciousAndRelax()
	{
		yield return new WaitForSeconds (5f);
		GetComponent<Animator> ().SetBool ("suspicious", false);
	}
	/// <summary>
	/// Each cycle fires for 7.5 seconds, then crouches if any crate is within 5 units, then waits 3
	/// seconds. isEngage and Health are checked only once per 10.5 second cycle; once the loop ends
	/// a new engagement may start another.
	/// </summary>
	IEnumerator JustFire()
	{
		while (isEngage && Health > 0) {
			GetComponent<Animator> ().SetBool ("crouch", false);
			GetComponent<Animator> ().SetBool ("isFiring", true);
			GameObject[] crate = GameObject.FindGameObjectsWithTag ("crate");
			yield return new WaitForSeconds (7.5f);
			foreach (GameObject obj in crate) {

				if (Vector3.Distance (obj.transform.position, transform.position) < 5.0f) {
					GetComponent<Animator> ().SetBool ("crouch", true);
				}
			}
			yield return new WaitForSeconds (3.0f);
		}
		isEnemySpoted = false;
	}
	void LookToPlayer(){
		// Slerp covers deltaTime times 8 of the remaining turn each frame, about 13 percent at 60
		// frames per second, so the turn eases in over several frames.
		Rotation = Quaternion.LookRotation(Player.position- transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, Rotation, Time.deltaTime * 8f);
	}
	public void FireAtPlayer()
	{
		Vector3 fwd = Player.transform.position + new Vector3 (0.0f, 1.5f, 0.0f) - EYE.transform.position;
		RaycastHit hit;

		// Child 0 of Bullet is switched on only when this ray hits something within 50 units;
		// MuzzleClose switches it off again.
		if (Physics.Raycast (EYE.transform.position, fwd, out hit, 50.0f)) {
			Debug.DrawLine (EYE.transform.position, hit.point, Color.red);
		
				Bullet.transform.GetChild(0).gameObject.SetActive (true);
				if (hit.collider.gameObject.tag == "Player") {
				}
			}
	}
	public void MuzzleClose(){
		Bullet.transform.GetChild(0).gameObject.SetActive (false);
	}
	public void FireClose(){
		Bullet.transform.GetChild(1).gameObject.SetActive (false);
	}
	public void openFire ()
	
	{
		Bullet.transform.GetChild (1).gameObject.SetActive (true);
	}
}
