/*
 * Lets a model be pulled apart into its pieces and put back together, and keeps the root resting
 * on or above the ground. Start records world positions of the root's children and, for two known
 * prefab names, of specific named parts. ChaiFen and Cf later tween those parts out and back with
 * iTween, and both flip the shared static flag s, so one call spreads the parts and the next
 * restores them. Each part's tag is switched before Lab3D.UpdatePlayerAndPlayerControl is called.
 * Because g and the stored positions are static and set in Start, the split methods need Start to
 * have run, and the last instance to start wins.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class Gmeformove : MonoBehaviour {
	/// <summary>
	/// World positions captured in Start and used by ChaiFen as the targets when putting parts
	/// back. Only the set for the current prefab name is filled.
	/// </summary>
	static Vector3 jjgai, jjxin, jjdt, youmapos, biaochipos, panleftpos, panrightpos, panjialeftpos, panjiarightpos, hengliangpos, fendupanpos, zhizhenpos, dizuopos, luomuleftpos, luomurightpos;
	/// <summary>
	/// Start-time world positions of the root's children, indexed by child order. Cf reads
	/// bujianpos[i], so it relies on that order still matching.
	/// </summary>
	static List<Vector3> bujianpos = new List<Vector3>();

	public static List<Transform> ChildTransform = new List<Transform>();
	/// <summary>
	/// True while the model is assembled. ChaiFen and Cf both read it to pick a direction and then
	/// flip it, so they share one toggle.
	/// </summary>
	public static bool s;

    /// <summary>
    /// Spread factor for Cf. A child stored at (0.1, 0.3, 0) is sent to (0.2, 0.6, 0), twice as far
    /// from the world origin.
    /// </summary>
    static float k = 2f;
    public static GameObject g;
	/// <summary>
	/// Multiplier for the height threshold in Update: 0.002 * 4 gives 0.008.
	/// </summary>
	static int BeiShu = 4;

	// Use this for initialization
	void Start () {

		s = true;
		g = gameObject;

        //拆分存储子物体位置
		bujianpos.Clear();
		for (int i = 0; i < g.transform.childCount; i++) {

			bujianpos.Add(g.transform.GetChild(i).transform.position);
		
		}
        //默认位置
		if (_CanvasHomeTongBu_S.prefabname == "meter_hph_u10021") {
			// GameObject.Find returns null when no active object has the name, so these parts must
			// exist and be active when Start runs.
			jjgai = GameObject.Find ("Gai").transform.position;
			jjxin = GameObject.Find ("Xin").transform.position;
			jjdt = GameObject.Find ("Dt").transform.position;
		} else if (_CanvasHomeTongBu_S.prefabname == "stop_lab") {
			youmapos = GameObject.Find ("youmaobiao").transform.position;
			biaochipos = GameObject.Find("biaochi").transform.position;
			panleftpos = GameObject.Find("panleft").transform.position;
			panrightpos = GameObject.Find("panright").transform.position;
			panjialeftpos = GameObject.Find("panjialeft").transform.position;
			panjiarightpos = GameObject.Find("panjiaright").transform.position;
			hengliangpos = GameObject.Find("hengliang").transform.position;
			fendupanpos = GameObject.Find("fendupan").transform.position;
			zhizhenpos = GameObject.Find("zhizhen").transform.position;
			dizuopos = GameObject.Find("dizuo").transform.position;
			luomuleftpos = GameObject.Find("luomuleft").transform.position;
			luomurightpos = GameObject.Find("luomuright").transform.position;
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Clamps the root so it never sinks below y = 0.
		if (transform.position.y < 0f) {
			transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
		}

		// Above 0.008, with the left mouse button up and no ShowLine.UseObj, a Rigidbody with
		// frozen rotation is ensured so the object can fall. Below 0.008 the Rigidbody is removed
		// so the object stays put. At exactly 0.008, or while the mouse button is held above it,
		// neither branch runs and the current state is kept.
		if (transform.position.y > 0.002f*BeiShu && !Input.GetMouseButton (0) && ShowLine.UseObj == null) {
			if (gameObject.GetComponent<Rigidbody> () == null) {
				gameObject.AddComponent<Rigidbody> ();
			}
			gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
		} else if (transform.position.y < 0.002f*BeiShu) {
			if (gameObject.GetComponent<Rigidbody> () != null) {
				// DestroyImmediate removes the component within this frame, so the next
				// GetComponent check already sees null.
				DestroyImmediate (gameObject.GetComponent<Rigidbody> ());
			}
		}
	}

//拆分
	public static void ChaiFen()
	{
		// Only the two listed prefab names are handled. Any other name does nothing and leaves s
		// unchanged.
		if (_CanvasHomeTongBu_S.prefabname=="meter_hph_u10021")
        {
			GameObject Dt = GameObject.Find("Dt");
			GameObject Gai = GameObject.Find("Gai");
			GameObject Xin = GameObject.Find("Xin");
			GameObject lab = GameObject.Find("meter_hph_u10021");

			// To split, tags go on first, then Lab3D.UpdatePlayerAndPlayerControl runs. The root
			// is then tweened to the origin in 0.2 s while the parts move to fixed spread
			// positions in 0.5 s. Dt is sent to its own start position, so only Gai and Xin
			// visibly move apart.
			if (s) {
				Dt.tag = "TagPlaceholder";
				Gai.tag = "TagPlaceholder";
				Xin.tag = "TagPlaceholder";
				Lab3D.UpdatePlayerAndPlayerControl();
				iTween.MoveTo(lab, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(Dt, iTween.Hash("position", jjdt, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(Gai, iTween.Hash("position", new Vector3(0f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(Xin, iTween.Hash("position", new Vector3(0f, 0.6f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				// The image on the ImagePlaceholder object is tinted (0.50, 1, 1) while split and
				// reset to white on restore.
				GameObject.Find("ImagePlaceholder").GetComponent<Image>().color = new Color(0.5019608f, 1f, 1f, 1f);
				s = false;
			} else {
				// To restore, tags go back to Untagged and each part returns to the position
				// recorded in Start.
				Dt.tag = "Untagged";
				Gai.tag = "Untagged";
				Xin.tag = "Untagged";
				Lab3D.UpdatePlayerAndPlayerControl();
				iTween.MoveTo(lab, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(Dt, iTween.Hash("position", jjdt, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(Gai, iTween.Hash("position", jjgai, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(Xin, iTween.Hash("position", jjxin, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				GameObject.Find("ImagePlaceholder").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				s = true;
			}
		}else if(_CanvasHomeTongBu_S.prefabname=="stop_lab")
        {
			GameObject biaochi = GameObject.Find("biaochi");
			GameObject youmaobiao = GameObject.Find("youmaobiao");
			GameObject panleft = GameObject.Find("panleft");
			GameObject panright = GameObject.Find("panright");
			GameObject panjialeft = GameObject.Find("panjialeft");
			GameObject panjiaright = GameObject.Find("panjiaright");
			GameObject hengliang = GameObject.Find("hengliang");
			GameObject fendupan = GameObject.Find("fendupan");
			GameObject zhizhenmove = GameObject.Find("zhizhen");
			GameObject lab = GameObject.Find("stop_lab");
			GameObject dizuo = GameObject.Find("dizuo");
			GameObject luomuleft = GameObject.Find("luomuleft");
			GameObject luomuright = GameObject.Find("luomuright");

			// The split targets are fixed world points around the origin. dizuo is tagged here but
			// not tweened, while the restore branch does tween it back to dizuopos.
			if (s) {
				biaochi.tag = "TagPlaceholder";
				panleft.tag = "TagPlaceholder";
				panright.tag = "TagPlaceholder";
				panjialeft.tag = "TagPlaceholder";
				panjiaright.tag = "TagPlaceholder";
				hengliang.tag = "TagPlaceholder";
				fendupan.tag = "TagPlaceholder";
				zhizhenmove.tag = "TagPlaceholder";
				lab.tag = "TagPlaceholder";
				dizuo.tag = "TagPlaceholder";
				luomuleft.tag = "TagPlaceholder";
				luomuright.tag = "TagPlaceholder";
				Lab3D.UpdatePlayerAndPlayerControl();
				iTween.MoveTo(lab, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(biaochi, iTween.Hash("position", new Vector3(0f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(youmaobiao, iTween.Hash("position", new Vector3(-0.3f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panleft, iTween.Hash("position", new Vector3(-0.7f, 0.7f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panright, iTween.Hash("position", new Vector3(0.9f,0.8f,0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panjialeft, iTween.Hash("position", new Vector3(-0.8f,0.5f,0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panjiaright, iTween.Hash("position", new Vector3(0.8f, 0.5f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(hengliang, iTween.Hash("position", new Vector3(0f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(fendupan, iTween.Hash("position", new Vector3(0f, 0.7f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(zhizhenmove, iTween.Hash("position", new Vector3(0f,1f,0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(luomuleft, iTween.Hash("position", new Vector3(-0.5f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(luomuright, iTween.Hash("position", new Vector3(0.5f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				s = false;
			} else {
				biaochi.tag = "Untagged";
				panleft.tag = "Untagged";
				panright.tag = "Untagged";
				panjialeft.tag = "Untagged";
				panjiaright.tag = "Untagged";
				hengliang.tag = "Untagged";
				fendupan.tag = "Untagged";
				zhizhenmove.tag = "Untagged";
				lab.tag = "Untagged";
				dizuo.tag = "Untagged";
				luomuleft.tag = "Untagged";
				luomuright.tag = "Untagged";
				Lab3D.UpdatePlayerAndPlayerControl();
				iTween.MoveTo(lab, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(biaochi, iTween.Hash("position", biaochipos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(youmaobiao, iTween.Hash("position", youmapos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panleft, iTween.Hash("position", panleftpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panright, iTween.Hash("position", panrightpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panjialeft, iTween.Hash("position", panjialeftpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(panjiaright, iTween.Hash("position", panjiarightpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(hengliang, iTween.Hash("position", hengliangpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(fendupan, iTween.Hash("position", fendupanpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(zhizhenmove, iTween.Hash("position", zhizhenpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(dizuo, iTween.Hash("position", dizuopos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(luomuleft, iTween.Hash("position", luomuleftpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.MoveTo(luomuright, iTween.Hash("position", luomurightpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
				s = true;
			}
		}

	}
    
    //分散与合并
	public static void Cf()
	{
		// Spreads each child away from the origin by k, or returns it to its stored position. This
		// reuses the same flag as ChaiFen.
		if (s)
		{
			for(int i = 0; i<g.transform.childCount;i++)
			{
				// The test reads child i on each pass, so only a child with the placeholder name
				// is skipped; s still flips.
				if (g.transform.GetChild(i).name != "ChildNamePlaceholder")
				{
					g.transform.GetChild(i).tag = "TagPlaceholder";
					Lab3D.UpdatePlayerAndPlayerControl();
					// The root tween to the origin is issued once per moved child, each time with
					// the same target.
					iTween.MoveTo(g, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
					// bujianpos holds world positions and the root is sent to the origin, so
					// scaling by k pushes each part outward from the root.
					iTween.MoveTo(g.transform.GetChild(i).gameObject, iTween.Hash("position", k * bujianpos[i], "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic)); 
				}
			}
			s = false;
		}
		else
		{
			for(int i = 0; i<g.transform.childCount;i++)
			{
				if (g.transform.GetChild(i).name != "ChildNamePlaceholder")
				{
					g.transform.GetChild(i).tag = "Untagged";
					Lab3D.UpdatePlayerAndPlayerControl();
					iTween.MoveTo(g, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
					iTween.MoveTo(g.transform.GetChild(i).gameObject, iTween.Hash("position", bujianpos[i], "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic)); 
				}
			}
			s = true;
		}
     }

	//具体拆分
	public static void DealParent()
	{
        //拆分子分离
		while (g.transform.childCount > 0)
		{
			// Always takes index 0, because detaching a child shifts the rest down. The loop ends
			// when no children remain.
			Transform child = g.transform.GetChild(0);
			// SetParent(null) keeps world position and rotation by default, so children stay where
			// they are while the parent's rotation is cleared.
			child.SetParent(null);
            ChildTransform.Add(child); 
			
		}
		
		// With no children attached, zeroing the rotation moves nothing else.
		g.transform.eulerAngles = Vector3.zero;
		
        //拆分板块归总
		foreach (Transform child in ChildTransform)
		{
			// Reattaching also keeps each child's world pose, so the parts look unchanged but now
			// sit under an unrotated parent.
			child.SetParent(g.transform);

		}

	}

	//拆分物体加TCControler组件
	public static void AddTc(GameObject obj)
	{
		// Runs only when the component is missing, so an existing TCControler keeps its own
		// settings.
		if (obj.gameObject.GetComponent<TCControler>() == null) {
			
			obj.AddComponent<TCControler>();
			// The limits set here are max (4, 4, 0) and min (-4, 0, 0), and tcRotate is (90, 0,
			// 0).
			obj.gameObject.GetComponent<TCControler>().max.x = 4f;
			obj.gameObject.GetComponent<TCControler>().max.y = 4f;
			obj.gameObject.GetComponent<TCControler>().max.z = 0f;
			obj.gameObject.GetComponent<TCControler>().min.x = -4f;
			obj.gameObject.GetComponent<TCControler>().min.y = 0f;
			obj.gameObject.GetComponent<TCControler>().min.z = 0f;
			obj.gameObject.GetComponent<TCControler>().tcRotate = new Vector3(90f,0f,0f);

		}
	}

}
