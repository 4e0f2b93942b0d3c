/*
 * Sends usage statistics over HTTP. Once the device reports network reachability, it registers or
 * identifies the user, and info-panel opens and the time the panel stays open are reported with
 * the stored login id.
 */
using UnityEngine;
using System.Collections;

using System.Text;
using System.Net.Sockets;

public class StatUser : MonoBehaviour {

	public string serverURL = "http://stats.example:8010/";
	WWWForm form;
	int TimeSec;
	float resTime;
	bool timeEnable;

	void Start (){

		// Polls reachability every second after a 4 s delay until a connection is seen.
		InvokeRepeating("CheckConnection", 4f, 1f);

	}

	void Update(){
		if(timeEnable)
			resTime += Time.deltaTime;
	}

	void CheckConnection(){
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
			Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ){

			// Polling stops here, so the id exchange runs at most once per object.
			CancelInvoke("CheckConnection");
			StartCoroutine(SendId());

		}else{
			//No connection
		}
	}

	IEnumerator SendId() {
		
		yield return new WaitForSeconds(1f);


		// A stored LoginId means the user is already registered; otherwise the device id is sent
		// to the new-user endpoint and the response body is saved as LoginId.
		if(PlayerPrefsHelper.HasKey("LoginId")){

			form = new WWWForm();
			form.AddField("userID", "");
			WWW w = new WWW( serverURL + "userID/?userID=" + PlayerPrefsHelper.GetString("LoginId", "") + "&appName=SubwaySimulator3D", form);
			// Suspends the coroutine until the request completes.
			yield return w;
			if (w.isDone) {
				Debug.Log (w.text);
				w.Dispose ();
			}else{
				Debug.Log ("no inet");
			}
		}else{
			string id = SystemInfo.deviceUniqueIdentifier;

			form = new WWWForm();
			form.AddField("userID", id);
			WWW w = new WWW( serverURL + "newUser/?userID=" + id + "&appName=SubwaySimulator3D", form);
			yield return w;
			if (w.isDone) {
				Debug.Log (w.text);
				PlayerPrefsHelper.SetString("LoginId", w.text);
				w.Dispose ();
			}else{
				Debug.Log ("no inet");
			}
		}
		
	}
	
	void NewUserCreate(){		
	}	

	public void OpenInfo(){
		timeEnable = true;

		form = new WWWForm();
		form.AddField("userID", "");
		new WWW( serverURL + "infoClick/?userID=" + PlayerPrefsHelper.GetString("LoginId", "") + "&appName=SubwaySimulator3D", form);
	}

	public void CloseInfo(){
		timeEnable = false;
		// Seconds are truncated, so 12.8 s of open time is sent as 12.
		TimeSec =  (int)resTime;

		form = new WWWForm();
		form.AddField("userID", "");
		new WWW( serverURL + "timeInfo/?userID=" + PlayerPrefsHelper.GetString("LoginId", "") + "&appName=SubwaySimulator3D&timeStemp=" + TimeSec, form);
		
		resTime = 0;
		CDebug.Log ("Time = " + TimeSec);
	}
   	
}
