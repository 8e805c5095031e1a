/*
 * Registers a sliding part of a lab apparatus as a physics object that can link to other parts.
 * Awake picks the part's type by matching a substring of its scene name and renames it with a
 * running counter. It then records its starting transform, its limits and two link points, and
 * adds it to the shared Lab3D object list. Each frame, Update clamps position and velocity,
 * switches physics and the visible nut on or off, and follows whatever it is linked to.
 */
using UnityEngine;

public class _FaMa_S : MonoBehaviour
{
	LabObject labObj;
	public GameObject gmeNieZi;

	void Awake ()
	{
		// Looks the nut child up here, before Start and Update use it to show or hide the nut.
		gmeNieZi = Lab3D.GetChildGameObjectStartsWith (gameObject, "螺母_防止滑动_");

		labObj = new LabObject ();

		// Only the first branch whose text is in the name applies; a name that matches none keeps
		// its name and gets no prefab or type.
		if (gameObject.name.IndexOf ("水平导向轮") != -1) {

			// The rename happens before labObj.name is copied below, so the record stores the new
			// name, such as ObjA_7 when the counter was 7.
			gameObject.name = "ObjA_" + Lab3D.ObjNameNO++;

			labObj.prefabName = "PrefabA";

			labObj.type = "水平导向轮";
		} else if (gameObject.name.IndexOf ("水平升降按钮A") != -1) {

			gameObject.name = "ObjB_" + Lab3D.ObjNameNO++;

			labObj.prefabName = "PrefabB";

			labObj.type = "水平升降按钮A";
		} else if (gameObject.name.IndexOf ("水平距离调节按钮AB") != -1) {

			gameObject.name = "ObjC_" + Lab3D.ObjNameNO++;

			labObj.prefabName = "PrefabC";

			labObj.type = "水平距离调节按钮AB";
		} else if (gameObject.name.IndexOf ("水平距离调节旋钮") != -1) {

			gameObject.name = "ObjD_" + Lab3D.ObjNameNO++;

			labObj.prefabName = "PrefabD";

			labObj.type = "水平距离调节旋钮";
		} else if (gameObject.name.IndexOf ("转轴顶部") != -1) {

			gameObject.name = "ObjE_" + Lab3D.ObjNameNO++;

			labObj.prefabName = "PrefabE";

			labObj.type = "转轴顶部";
		}

		labObj.gmeObj = gameObject;

		labObj.name = gameObject.name;

		labObj.parentName = string.Empty;

		labObj.position0 = transform.position;

		labObj.eulerAngles0 = transform.eulerAngles;

		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;

		labObj.isRigidbody = true;

		labObj.isUseGravity = true;

		labObj.isKinematic = false;

		// The object needs a Rigidbody here, or this line throws.
		labObj.mass = gameObject.GetComponent<Rigidbody> ().mass;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// The allowed box is the desktop bounds pulled in by 0.02 on x and z, with y unchanged.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.02f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.02f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.02f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.02f);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;

		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

		labObj.limitVXType = 1;
		// Only y uses type 2, with a range of -10 to 0, so vertical speed is bounded while x and z
		// keep type 1.
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;

		labObj.limitMinVelocity = new Vector3 (0, -10f, 0);
		labObj.limitMaxVelocity = new Vector3 (0, 0, 0);

		// This first link point has the part's own type and zero ranges on every axis.
		Lab3D.LinkToProperty lp = new Lab3D.LinkToProperty ();

		if (labObj.type == "水平导向轮") {

			lp.linkType = "水平导向轮";
			lp.linkNameSW = "水平导向轮";

			lp.position = new Vector3 (0, 0, 0);

			lp.xRevType = 1;
			lp.rangeMin.x = 0;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0;
		} else if (labObj.type == "水平升降按钮A") {

			lp.linkType = "水平升降按钮A";
			lp.linkNameSW = "水平升降按钮A";

			lp.position = new Vector3 (0, 0, 0);

			lp.xRevType = 1;
			lp.rangeMin.x = 0;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0;
		} else if (labObj.type == "水平距离调节按钮AB") {

			lp.linkType = "水平距离调节按钮AB";
			lp.linkNameSW = "水平距离调节按钮AB";

			lp.position = new Vector3 (0, 0, 0);

			lp.xRevType = 1;
			lp.rangeMin.x = 0;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0;
		} else if (labObj.type == "水平距离调节旋钮") {

			lp.linkType = "水平距离调节旋钮";
			lp.linkNameSW = "水平距离调节旋钮";

			lp.position = new Vector3 (0, 0, 0);

			lp.xRevType = 1;
			lp.rangeMin.x = 0;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0;
		} else if (labObj.type == "转轴顶部") {

			lp.linkType = "转轴顶部";
			lp.linkNameSW = "转轴顶部";

			lp.position = new Vector3 (0, 0, 0);

			lp.xRevType = 1;
			lp.rangeMin.x = 0;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0;
		}

		labObj.linkToPropertys.Add (lp);

		// The second link point is the "转轴滚轮" type. Its x range is symmetric and depends on the
		// part, for example ±0.0206 for the guide wheel, and it has a small z offset of +0.01, 0
		// or -0.01.
		lp = new Lab3D.LinkToProperty ();

		lp.linkType = "转轴滚轮";

		lp.position = new Vector3 (0, 0, 0);

		if (labObj.type == "水平导向轮") {

			lp.linkNameSW = "水平导向轮";

			lp.xRevType = 2;
			lp.rangeMin.x = -0.0206f;
			lp.rangeMax.x = 0.0206f;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0.01f;
		} else if (labObj.type == "水平升降按钮A") {

			lp.linkNameSW = "水平升降按钮A";

			lp.xRevType = 2;
			lp.rangeMin.x = -0.023f;
			lp.rangeMax.x = 0.023f;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0.01f;
		} else if (labObj.type == "水平距离调节按钮AB") {

			lp.linkNameSW = "水平距离调节按钮AB";

			lp.xRevType = 2;
			lp.rangeMin.x = -0.028f;
			lp.rangeMax.x = 0.028f;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = 0;
		} else if (labObj.type == "水平距离调节旋钮") {

			lp.linkNameSW = "水平距离调节旋钮";

			lp.xRevType = 2;
			lp.rangeMin.x = -0.028f;
			lp.rangeMax.x = 0.028f;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = -0.01f;
		} else if (labObj.type == "转轴顶部") {

			lp.linkNameSW = "转轴顶部";

			lp.xRevType = 2;
			lp.rangeMin.x = -0.03f;
			lp.rangeMax.x = 0.03f;

			lp.yRevType = 1;
			lp.rangeMin.y = 0;

			lp.zRevType = 1;
			lp.rangeMin.z = -0.01f;
		}

		labObj.linkToPropertys.Add (lp);

		if (labObj.type == "水平导向轮") {

			Lab3D.AddTCBoxA (labObj, "水平导向轮");
		} else if (labObj.type == "水平升降按钮A") {

			Lab3D.AddTCBoxA (labObj, "水平升降按钮A");
		} else if (labObj.type == "水平距离调节按钮AB") {

			Lab3D.AddTCBoxA (labObj, "水平距离调节按钮AB");
		} else if (labObj.type == "水平距离调节旋钮") {

			Lab3D.AddTCBoxA (labObj, "水平距离调节旋钮");
		} else if (labObj.type == "转轴顶部") {

			Lab3D.AddTCBoxA (labObj, "转轴顶部");
		}

		// Adding to the shared list comes last, so the record is already complete when it is
		// added.
		Lab3D.labObjs.Add (labObj);
	}
	public void UpdateLinkByPropertys ()
	{
	}
	public void UpdateLinkToPropertys ()
	{
		// This moves every link point to the object's current world position and replaces the
		// zeros set in Awake.
		foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys) {

			lp.position = labObj.gmeObj.transform.position;
		}
	}

	void Start ()
	{
		// The nut is shrunk to near zero and also deactivated, so it stays hidden until Update
		// shows it.
		gmeNieZi.transform.localScale = new Vector3 (0.00001f, 0.00001f, 0.00001f);

		gmeNieZi.SetActive (false);

		labObj.gmeObj.transform.position = labObj.position0;

		// Resets the rotation to identity before Rotate, so the stored angles are applied from
		// zero and not added to the prefab's rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;

		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {

			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;

			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}

		// This clamps once before the first frame, so a start outside the desktop box or speed
		// limits is corrected.
		Lab3D.FixPosition (labObj);

		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();

		UpdateLinkToPropertys ();
	}

	// Update is called once per frame
	void Update ()
	{
		Lab3D.FixPosition (labObj);

		Lab3D.FixVelocity (labObj);

		// Layer "3dMenu" together with mouseState 1 switches the part into a held state, with
		// gravity off, the body asleep and zero velocity.
		if (gameObject.layer == LayerMask.NameToLayer ("3dMenu") && Lab3D.mouseState == 1) {

			if (GetComponent<Rigidbody> () != null) {

				GetComponent<Rigidbody> ().useGravity = false;

				GetComponent<Rigidbody> ().isKinematic = false;

				GetComponent<Rigidbody> ().Sleep ();

				GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);

				// When the part is linked to any of the five types and is below y 0.045, it is
				// lifted to exactly 0.045.
				if (gameObject.transform.position.y < 0.045f
					&& (Lab3D.FindLinkedToByType (labObj, "水平导向轮") != null
					|| Lab3D.FindLinkedToByType (labObj, "水平升降按钮A") != null
					|| Lab3D.FindLinkedToByType (labObj, "水平距离调节按钮AB") != null
					|| Lab3D.FindLinkedToByType (labObj, "水平距离调节旋钮") != null
					|| Lab3D.FindLinkedToByType (labObj, "转轴顶部") != null)) {

					gameObject.transform.position = new Vector3 (gameObject.transform.position.x, (0.045f), gameObject.transform.position.z);
				}
			}

			gmeNieZi.transform.localScale = new Vector3 (1f, 1f, 1f);

			gmeNieZi.SetActive (true);
		} else {

			if (GetComponent<Rigidbody> () != null) {

				GetComponent<Rigidbody> ().WakeUp ();

				GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;

				// Outside the held state, this clears x and z velocity but keeps the falling speed
				// on y.
				GetComponent<Rigidbody> ().velocity = new Vector3 (0, GetComponent<Rigidbody> ().velocity.y, 0);
			}

			gmeNieZi.transform.localScale = new Vector3 (0.00001f, 0.00001f, 0.00001f);

			gmeNieZi.SetActive (false);
		}

		UpdateLinkByPropertys ();

		UpdateLinkToPropertys ();

		// The limits and link points are applied again after the link update, so a move made by
		// the link still ends inside the box.
		Lab3D.UpdateLinkTos (labObj);

		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);

		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();

		UpdateLinkToPropertys ();
	}

	public void UpdateTransFormForLink ()
	{
		// While the part is held, it does not follow its links.
		if (gameObject.layer == LayerMask.NameToLayer ("3dMenu") && Lab3D.mouseState == 1)
			return;

		foreach (Lab3D.LinkedTo l in labObj.linkedTos) {

			// A "直尺" link makes the body kinematic and places it at that link point plus the
			// stored offset, and break skips any later links.
			if (l.linkType == "直尺") {

				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;

				labObj.gmeObj.transform.position = l.linkByProperty.position + l.relativePosition;

				break;
			}

			// Otherwise, on the menu layer or when there is exactly one link, only z is copied
			// from the linked object, and x and y stay as they are.
			if (gameObject.layer == LayerMask.NameToLayer ("3dMenu") || labObj.linkedTos.Count == 1) {

				GameObject gme = Lab3D.FindLabObjectByGuid (l.guid).gmeObj;

				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
			}
		}
	}
}
