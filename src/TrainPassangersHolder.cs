/*
 * Tracks the passengers inside one train and offers them the nearest seat target. While the train
 * is stopped with doors open, it sends marked passengers out through the closest exit on the open
 * side. ReleasePassangers walks the list built by MarkPassangersForRelease.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainPassangersHolder : MonoBehaviour {

	public int capacity;
	public int count { get { return passangers.Count; } }

	Train train;
	
	public List <Transform> targets;

	public List <PassangerController> passangers;
	public List <PassangerController> passangersForRelease;
	
	List<ExitNode> tcm;

	void Start () {
		train = GetComponentInParent <Train>();

		if (targets.Count > 0){
			RemoveInActiveTargets();
		}
		
		// Exit nodes come from the whole train, not only from this holder.
		tcm = new List<ExitNode>(train.GetComponentsInChildren<ExitNode>());
	}

	void RemoveInActiveTargets(){
		var tr = new List<Transform>();

		foreach (var t in targets) {
			if (!t.gameObject.activeSelf){
				tr.Add(t);
			}
		}

		foreach (var t in tr) {
			targets.Remove(t);
		}
	}

	public Transform GetTarget (Vector3 pos){
		Utils.TransformDistanceCompararer dc = new Utils.TransformDistanceCompararer (pos);
		// Sorts the shared list in place and returns its first entry, the target nearest pos.
		targets.Sort (dc);
		
		return targets [0];
	}
	
	public void OnPassangerComes (PassangerController passanger){
		// Reparenting happens before the duplicate check, so a duplicate is still moved here
		// before the exception.
		passanger.transform.parent = transform;
		
		if (!passangers.Contains(passanger)){
			passangers.Add(passanger);

			GameController.Instance.passangersTransfered++;
		}else{
			throw new UnityException ("Passanger already inside");
		}
	}

	void Update () {
		if (Application.isEditor){
			if (Input.GetKeyDown(KeyCode.K)){
				ReleasePassangers();
			}
		}
		
		// Runs every frame while the train is stopped with doors open; a released passenger takes
		// the current station as its own and fails the check, so repeats do nothing.
		if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors()){
			ReleasePassangers();
		}
	}

	public void MarkPassangersForRelease(){
		// Marks between half and just under all passengers, since the integer upper bound is
		// exclusive: with 7 aboard that is 3 to 6, taken in list order and skipping those whose
		// station is the current one.
		var count = Random.Range (this.count / 2, this.count);
		passangersForRelease = new List<PassangerController> ();
		foreach (var p in passangers) {
			if (passangersForRelease.Count < count && p.station != train.currentStation){
				passangersForRelease.Add (p);
			}
		}
	}
	
	void ReleasePassangers(){
		var removeList = new List <PassangerController>();
		foreach (var p in passangersForRelease) {
			var exit = GetNearestExitNode(p.transform.position);
			if (p.state == PassangerController.PState.idleInside && p.station != train.currentStation){
				p.state = PassangerController.PState.goindOutside;
				p.station = train.currentStation;
				removeList.Add (p);
				p.transform.parent = train.currentStation.transform;
				
				if (exit != null){
					p.StartCoroutine ("GoAway", exit);						
				}else{
					p.StartCoroutine ("GoAway", train.currentStation.spawnPoints [Random.Range (0, train.currentStation.spawnPoints.Length)]);
				}
			}
		}

		// Removal waits until after the loop, as a List cannot change while it is enumerated.
		if (removeList.Count > 0){
			foreach (var rl in removeList) {
				passangers.Remove (rl);
			}
		}
	}	
	
	Transform GetNearestExitNode (Vector3 pos){
	
		// With doors on both sides of the station every exit node qualifies; otherwise only nodes
		// on the open side count. With no doors open the result is null, which sends the passenger
		// to a random station spawn point instead.
		if (train.currentStation.leftDoors && train.currentStation.rightDoors){
			var exitNodes = new List<Transform>();
			foreach (var cn in tcm) {
				exitNodes.Add(cn.transform);
			}
			Utils.TransformDistanceCompararer dc = new Utils.TransformDistanceCompararer (pos);
			exitNodes.Sort (dc);
			return exitNodes [0];
		}

		if (DoorsController.Instance.isLeftDoorsOpen()){
			var exitNodes = new List<Transform>();
			foreach (var cn in tcm) {
				if (cn.left){
					exitNodes.Add(cn.transform);
				}
			}
			Utils.TransformDistanceCompararer dc = new Utils.TransformDistanceCompararer (pos);
			exitNodes.Sort (dc);
			return exitNodes [0];
		}

		if (DoorsController.Instance.isRightDoorsOpen()){
			var exitNodes = new List<Transform>();
			foreach (var cn in tcm) {
				if (!cn.left){
					exitNodes.Add(cn.transform);
				}
			}
			Utils.TransformDistanceCompararer dc = new Utils.TransformDistanceCompararer (pos);
			exitNodes.Sort (dc);
			return exitNodes [0];
		}


		return null;
	}
	
	void OnTriggerEnter (Collider col){
		var p = col.GetComponentInParent <PassangerController>();
		
		if (p){
			p.OnReach();
		}
	}
}
