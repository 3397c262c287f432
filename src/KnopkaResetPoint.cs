/*
 * Draws four texture buttons on each GUI pass. The first moves and turns the player onto the
 * nearest ResetPoint-tagged object. The other three are hold buttons whose state is written to
 * static flags on CarSS on every pass. The player and the reset points are looked up only once, in
 * Start.
 */
using UnityEngine;

public class KnopkaResetPoint : MonoBehaviour
{
	private GameObject player;
	private GameObject[] resetPoints;
	public Texture texR;
	public Texture texT;
	public Texture texV;
	public Texture texN;
	public GUIStyle styleR;
	public GUIStyle styleT;
	public GUIStyle styleV;
	public GUIStyle styleN;

	/// <summary>
	/// Returns the ResetPoint nearest the player by squared distance. With no ResetPoint objects,
	/// resetPoints[0] throws.
	/// </summary>
	private GameObject FindResetPoint()
	{
		int closest = 0;
		var distance = Mathf.Infinity;
		var position = player.transform.position;
		for (var n = 0; n < resetPoints.Length; n++)
		{
			var diff = (resetPoints[n].transform.position - position);
			var curDistance = diff.sqrMagnitude;
			print("curDistance " + curDistance);
			if (curDistance < distance)
			{
				closest = n;
				distance = curDistance;
			}
		}

		print("closest " + closest);
		return resetPoints[closest];
	}
	private void OnGUI()
	{
		if (GUI.Button(new Rect(500, 150, 80, 80), texR, styleR))
		{
			print("You enter knopka");
			player.transform.position = FindResetPoint().transform.position;
			// The second search starts from the player's new position, where the point just
			// reached is nearest at distance zero.
			player.transform.rotation = FindResetPoint().transform.rotation;
		}
		// Each flag is true only while its button is held.
		CarSS.knjmpvj = GUI.RepeatButton(new Rect(500, 250, 80, 80), texT, styleT);
		CarSS.knvervj = GUI.RepeatButton(new Rect(500, 350, 80, 80), texV, styleV);
		CarSS.knnazvj = GUI.RepeatButton(new Rect(400, 350, 80, 80), texN, styleN);
	}
	private void Start()
	{
		player = GameObject.FindWithTag("Player");
		resetPoints = GameObject.FindGameObjectsWithTag("ResetPoint");
	}

	private void Update()
	{
	}

}
