/*
 * Moves its own object toward lower x and spawns pickups ahead of the player. Start launches
 * playerselect, which waits 0.4 s, reads the chosen bike from GameControl, waits 1 s more and sets
 * start. Update slides the spawner until it reaches min_point and then sets increase. Every 10 s
 * it launches spawn_bos_nos, which places bost_nos[0] and, 3 s later, bost_nos[1], both 100 units
 * ahead of the player in z.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HerdleSpawn : MonoBehaviour
{
	public GameObject[] bost_nos;
	private bool start;
	public float distance;
	public GameObject player;
	public float time = 1;
	public GameControl game_control;

	public float min_point;
	public float max_point;
	// Use this for initialization
	public virtual void  Start (){
		StartCoroutine(playerselect());
	}
	

	public virtual IEnumerator  playerselect (){

		yield return new WaitForSeconds(0.4f);

		player = game_control.bikes_ [PlayerPrefs.GetInt ("Bike_Num", 0)];	


		yield return new WaitForSeconds(1);

		start = true;
		

	}

	public bool increase;
	public float speed;
	// Update is called once per frame
	public virtual void  Update (){

		if(gameObject.transform.position.x > min_point){
			// The int overload of Random.Range returns 2 to 9, so each frame's speed is a whole
			// number of units per second in that range.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x - Time.deltaTime * UnityEngine.Random.Range(2,10) ,gameObject.transform.position.y ,gameObject.transform.position.z);
		}else{
			increase = true;
		}


		// Once ab_timer reaches zero, a spawn starts and the timer is reset to 10 seconds.
		if(ab_timer <= 0){
			ab_timer = 10;

			StartCoroutine(spawn_bos_nos());

		}else{
			ab_timer -= Time.deltaTime;
		}
	}

	public int count_;

	public float ab_timer;
	int index;
	 int index2;

	public virtual IEnumerator  spawn_bos_nos (){

			// The int overload gives a random x offset of -3 to 8 from the spawner.
			GameObject obj_spawn =  (GameObject)Instantiate(bost_nos[0] ,new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-3,9) ,96.68038f,player.transform.position.z + 100),Quaternion.identity);

			// Adding the running count gives each spawned object a different name.
			obj_spawn.name += count_;
			count_++;

			yield return new WaitForSeconds(3);


					GameObject obj_spawn2  =  (GameObject)Instantiate(bost_nos[1],new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-3,9),96.68038f,player.transform.position.z + 100),Quaternion.identity);
			
			obj_spawn2.name += count_;
			count_++;

		
		
		
	}
}
