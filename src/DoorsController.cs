/*
 * Gathers every train's left and right doors into two lists that the switch and open checks act
 * on; both lists stay empty until UpdateDoors runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorsController : MonoBehaviour {
	public static DoorsController Instance;

	List<Doors> leftDoors = new List<Doors>();
	List<Doors> rightDoors = new List<Doors>();

	void Awake () {
		Instance = this;
	}

	public void UpdateDoors () {
		leftDoors.Clear();
		rightDoors.Clear();
		foreach (Train train in GameController.Instance.trains) {
			leftDoors.AddRange(train.leftDoors);
			rightDoors.AddRange(train.rightDoors);
		}
	}

	/// <summary>
	/// Each door ignores a switch while it is still moving.
	/// </summary>
	public void SwtichAllDoors () {
		SwtichAllDoors(true);
		SwtichAllDoors(false);
	}

	public void SwtichAllDoors (bool left) {
		foreach (Doors doors in left ? leftDoors : rightDoors)
			doors.Switch();
	}

	public bool isOpenDoors () {
		return isLeftDoorsOpen() || isRightDoorsOpen();
	}

	public bool isLeftDoorsOpen () {
		return IsOpen(leftDoors);
	}

	public bool isRightDoorsOpen () {
		return IsOpen(rightDoors);
	}

	/// <summary>
	/// True once any single door in the list reads open; an empty list gives false.
	/// </summary>
	bool IsOpen (List<Doors> doors) {
		foreach (Doors d in doors) {
			if (d.isOpen)
				return true;
		}
		return false;
	}
}
