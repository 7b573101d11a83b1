/*
 * Shows the online leaderboard panel. Show reads the saved nickname and best spin count and plays
 * a scale bounce. LoadScore then sends both to the score server with a per-install uid and
 * rebuilds up to ten record rows from the XML reply. Rows are kept in recordsList, so each load
 * destroys the previous ones first, and statusLabel reports loading and connection errors. Buttons
 * closes the panel, opens the name dialog, or saves a new nickname and submits again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Xml;              //for reading xml
using System.Xml.Linq;

public class Leaderboard : MonoBehaviour {

	/// <summary>
	/// Rows instantiated by the last load; destroyed and cleared before each rebuild.
	/// </summary>
	private List<GameObject> recordsList = new List<GameObject>();


	private bool loading;
	private Text statusLabel;
	private GameObject records;

	private GameObject setnameDialog;

		/// <summary>
		/// Values match the int ids passed to Buttons from the UI: 0 close, 1 change name, 2 save
		/// name.
		/// </summary>
		enum BUTTONS{
		Close,
		ChangeName,
		SaveName
	}

	void Start () {
		records = GameObject.Find("Records");
		setnameDialog = GameObject.Find("SetName");
		statusLabel = GameObject.Find("StatusLabel").GetComponent<Text>();
		// Found while still active and then hidden, since GameObject.Find does not locate inactive
		// objects.
		setnameDialog.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(){

		string nickname = PlayerPrefs.GetString("Nickname", "Unknown");

		int score = PlayerPrefs.GetInt("BestSpins",0);

		StartCoroutine(ShowEffect(score,nickname));
	}

	private IEnumerator ShowEffect(int score, string nickname){

		// Grows to 1.1, settles to 1, dips to 0.99 and returns to 1 for a bounce; scores load only
		// after it finishes.
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1.1f,0.12f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1f,0.15f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 0.99f,0.02f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1f,0.02f));

		yield return StartCoroutine(LoadScore("spinner","1",nickname,score.ToString()));
	}

	private IEnumerator HideEffect(){
		yield return StartCoroutine(ScaleToCorotine(gameObject, 0.8f,0.12f));
		gameObject.SetActive(false);
	}

	IEnumerator ScaleToCorotine(GameObject dialog, float endScale, float duration) {
		float startTime = Time.time;
		float startScale = dialog.transform.localScale.x;

		// Mathf.Lerp clamps its factor to 1, so once duration seconds pass the scale is set to
		// endScale.
		while (dialog.transform.localScale.x != endScale) {
			float scale = Mathf.Lerp(startScale, endScale, (Time.time - startTime) / duration);
			dialog.transform.localScale = new Vector3(scale,scale,scale);
			yield return new WaitForEndOfFrame();
		}
	}


	public IEnumerator LoadScore(string gamename, string map, string nickname, string score){

		string uid = PlayerPrefs.GetString("uid");
		// The first submission creates a GUID, URL-escaped, and saves it so later submissions
		// reuse the same id.
		if(uid.Length==0){
			uid = WWW.EscapeURL(System.Guid.NewGuid().ToString());
			PlayerPrefs.SetString("uid",uid);
			Debug.Log("UID: " + uid);
		}

		loading = true;
		statusLabel.text = "Loading...";

		string os = "android";

		string url = "http://board.jaltelin.example/stats.php?app=" + gamename + "&map=" + map+"&os="+os+"&nick=" + WWW.EscapeURL(nickname)+"&score="+score+"&uid="+uid;

		WWW www = new WWW(url);
		Debug.Log(url);

		// Yielding the WWW suspends the coroutine until the request completes.
		yield return www;
		if(www.error== null){
			Debug.Log(www.text);

			try{

				// Old rows are removed before parsing, so a malformed reply leaves the board
				// empty.
				foreach(GameObject go in recordsList){
					Object.Destroy(go);
				}
				recordsList.Clear();

				XDocument doc;
				XmlReaderSettings settings = new XmlReaderSettings();
				// The parser neither processes DTDs nor resolves external resources in the reply.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using(XmlReader reader = XmlReader.Create(new System.IO.StringReader(www.text), settings)){
					doc = XDocument.Load(reader);
				}
				XElement xmlRecords = doc.Element("records");

				var records = xmlRecords.Elements("record");

				foreach(XElement record in records){
					 // Each record supplies order, flag sprite name, score, nick and the
					 // current-player flag through attributes or, cn, sc, ni and my.
					 string ord = record.Attribute ("or").Value;
					 string cn = record.Attribute ("cn").Value;
					 string sc = record.Attribute ("sc").Value;
					 string ni = record.Attribute ("ni").Value;
					 string my = record.Attribute ("my").Value;
					 CreateRecord(ord,cn,sc,ni,my);

					 // Reading stops after ten rows, however many the reply holds.
					 if(recordsList.Count==10){
					 	break;
					 }
				}
				
				
			}
			catch(XmlException e){
				Debug.Log("Leaderboard XML: "+e);
			}

			loading = false;
			statusLabel.text = string.Empty;

		}else {
			loading = false;
			statusLabel.text = "Connection error...";
			Debug.Log("Leaderboard ERROR: "+www.error);
		}

	}	

	private void CreateRecord(string order, string cn, string scores, string nick, string my){
		GameObject recordObject = Instantiate(Resources.Load("Prefabs/Record", typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		recordObject.transform.SetParent(records.transform );
		recordObject.transform.localScale =new Vector3(1,1,1);


		// cn picks a sprite under Sprites/Flags; with no match the prefab's flag image is left
		// unchanged.
		Sprite sprite = Resources.Load<Sprite>("Sprites/Flags/"+cn);
		if(sprite != null){
			GameObject FlagSmall = recordObject.transform.Find("Flag").gameObject;
			if(FlagSmall != null){
				FlagSmall.GetComponent<Image>().sprite = sprite;
			}
		}


		recordObject.transform.Find("Nick").gameObject.GetComponent<Text>().text = nick;
		recordObject.transform.Find("Order").gameObject.GetComponent<Text>().text = order;
		recordObject.transform.Find("Score").gameObject.GetComponent<Text>().text = scores;

		// my must parse as true or false. The current player's row is dimmed to 0.4 alpha and gets
		// a (You) suffix only while still named Unknown.
		bool curplayer = bool.Parse(my);
		if(curplayer){

			
			if(nick.Equals("Unknown")){
				recordObject.transform.Find("Nick").gameObject.GetComponent<Text>().text = nick+" (You)";
			}
			
			recordObject.GetComponent<Image>().color = new Color(1f,1f,1f,0.4f);
		}

		recordsList.Add(recordObject);




	}

	public void Buttons(int id){
		EventManager.Sound("touch");

		if(id == (int)BUTTONS.Close){

			StartCoroutine(HideEffect());
		}
		if(id == (int)BUTTONS.ChangeName){
			setnameDialog.SetActive(true);
		}
		if(id == (int)BUTTONS.SaveName){
			string name = GameObject.Find("NameText").GetComponent<Text>().text;
			setnameDialog.SetActive(false);

			// An empty name only closes the dialog; otherwise the name is saved and the best score
			// is submitted again under it.
			if(name.Length > 0){
				PlayerPrefs.SetString("Nickname",name);
				PlayerPrefs.Save();
				int score = PlayerPrefs.GetInt("BestSpins",0);
				StartCoroutine(LoadScore("spinner","1",name,score.ToString()));
			}



		}

	}

}
