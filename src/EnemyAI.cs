/*
 * Sets isChasing each frame by comparing the distance to the first Player-tagged object with
 * seeDistance.
 */
using UnityEngine;
[System.Serializable]
public class EnemyAI : MonoBehaviour {
	public bool isChasing;
	public float seeDistance = 50;
	public virtual void  Start (){
	}
	public virtual void  Update (){
		var p = GameObject.FindGameObjectsWithTag("Player");
		GameObject player = p[0];
		float distance = Vector3.Distance(player.transform.position, transform.position);
		// A distance exactly equal to seeDistance counts as out of sight.
		if( distance >= seeDistance){
			isChasing = false;
		}else{
			isChasing = true;
		}
	}
	public virtual void  Main (){
	}
}
