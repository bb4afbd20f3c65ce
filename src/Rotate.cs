/*
 * Moves this object around a loop of four waypoint objects, turning it smoothly to face the
 * current target and stepping toward it each frame. The pA to pD flags pick the target and are
 * tested in that order. When the object comes within one unit of the target on both x and z, the
 * flags pass to the next point in the order a, b, c, d, a. Arriving at pointc stops movement,
 * hides the tiles ten seconds later and resumes toward pointd after thirty. The MovementActive
 * methods set a single target and restart movement.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public bool pA= true;
	public float smooth= 2.0f;
	public GameObject pointa;
	public GameObject pointb;
	public GameObject pointc;
	public GameObject pointd;
	public GameObject[] tiles;
	public bool pB;
	public bool pC;
	public bool pD;
	public bool onPA;
	public bool onPB;
	public bool onPC;
	public bool Ismoving;
	private Animator anim;
	public float speed;
	private static Rotate instance;
	/// <summary>
	/// Holds the Rotate whose Awake ran last, so with several in a scene the earlier ones are
	/// replaced.
	/// </summary>
	public static Rotate Instance{ get {return instance;}
		
	}
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// Restores normal game speed, which the scaled Time.deltaTime and the Invoke delays below
		// depend on.
		Time.timeScale = 1f;
		anim = GetComponent<Animator> ();
		// A moving start always heads for pointa first.
		if (Ismoving) {
			pA = true;	
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Ismoving) {
		if (pA) {
				Vector3 relativePos = pointa.transform.position - transform.position;
				Quaternion rotationASmooth = Quaternion.LookRotation (relativePos, Vector3.up);
				// Slerp with t = Time.deltaTime * smooth eases in: at 60 fps and smooth 2, t is
				// about 0.033, so each frame closes roughly 3% of the remaining angle.
				transform.rotation = Quaternion.Slerp (transform.rotation, rotationASmooth, Time.deltaTime * smooth);
				// MoveTowards steps at most speed * Time.deltaTime and never overshoots the point.
				transform.position = Vector3.MoveTowards (transform.position, pointa.transform.position, Time.deltaTime *speed);
				
			}else if (pB) {
				Vector3 relativePos = pointb.transform.position - transform.position;
				Quaternion rotationBSmooth = Quaternion.LookRotation (relativePos, Vector3.up);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotationBSmooth, Time.deltaTime * smooth);
				transform.position = Vector3.MoveTowards (transform.position, pointb.transform.position, Time.deltaTime *speed);
				
			}else if (pC) {
				Vector3 relativePos = pointc.transform.position - transform.position;
				Quaternion rotationCSmooth = Quaternion.LookRotation (relativePos, Vector3.up);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotationCSmooth, Time.deltaTime * smooth);
				transform.position = Vector3.MoveTowards (transform.position, pointc.transform.position, Time.deltaTime *speed);
				
			} else if (pD) {
				
				Vector3 relativePos = pointd.transform.position - transform.position;
				Quaternion rotationDSmooth = Quaternion.LookRotation (relativePos, Vector3.up);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotationDSmooth, Time.deltaTime * smooth);
				transform.position = Vector3.MoveTowards (transform.position, pointd.transform.position, Time.deltaTime *speed);
				
			}
		

		
		// Arrival is a 2-unit square on x and z with y ignored: for a point at x 5, any x from 4
		// to 6 counts. Only this check sits inside the Ismoving block, so the b, c and d checks
		// run even while stopped, and a flag set here is tested again in the same frame.
		if (pA) {
			if (transform.position.x <= pointa.transform.position.x + 1.0f && transform.position.x >= pointa.transform.position.x - 1.0f) {
				if (transform.position.z <= pointa.transform.position.z + 1.0f && transform.position.z >= pointa.transform.position.z - 1f) {
					pB = true;
					pA = false;
					pC = false;
					pD = false;
				}
			}
		}
		}if (pB) {
			if (transform.position.x <= pointb.transform.position.x + 1.0f && transform.position.x >= pointb.transform.position.x - 1.0f) {
				if (transform.position.z <= pointb.transform.position.z + 1.0f && transform.position.z >= pointb.transform.position.z - 1.0f) {
					pB = false;
					pA = false;
					pC = true;
					pD = false;
				}
			}
		}
		if (pC) {
			if (transform.position.x <= pointc.transform.position.x + 1.0f && transform.position.x >= pointc.transform.position.x - 1.0f) {
				if (transform.position.z <= pointc.transform.position.z + 1.0f && transform.position.z >= pointc.transform.position.z - 1.0f) {
					pB = false;
					pA = false;
					pC = false;
					pD = true;
					Ismoving = false;
					// Ismoving is now false, so the object waits at pointc until MovementActiveD
					// runs. Both delays count scaled seconds from this arrival.
					Invoke ("TilesFalse", 10.0f);
					Invoke ("MovementActiveD", 30.0f);
				}
			}
		}
		if (pD) {
			if (transform.position.x <= pointd.transform.position.x + 1.0f && transform.position.x >= pointd.transform.position.x - 1.0f) {
				if (transform.position.z <= pointd.transform.position.z + 1.0f && transform.position.z >= pointd.transform.position.z - 1.0f) {
					pB = false;
					pA = true;
					pC = false;
					pD = false;
				}
			}
		}
	}
	/// <summary>
	/// Deactivates each object in tiles; an empty array does nothing.
	/// </summary>
	public void TilesFalse(){
		foreach (GameObject tile in tiles) {
			tile.SetActive (false);
		}
	}
	public void MovementActiveB(){
		pB = true;
		pA = false;
		pC = false;
		pD = false;
		Ismoving = true;
	}

	public void MovementActiveC(){
		pB = false;
		pA = false;
		pC = true;
		pD = false;
		Ismoving = true;
	}

	/// <summary>
	/// Invoke finds this method by its name string, so renaming it breaks the delayed restart.
	/// </summary>
	public void MovementActiveD(){
		pB = false;
		pA = false;
		pC = false;
		pD = true;
		Ismoving = true;
	}
}
