/*
 * Models a sheet of paper in the chemistry lab scene: a glass rod can draw lines of liquid on it,
 * and drops arriving from a dropper leave growing spots on it. Awake builds and registers the
 * paper's LabObjectChem record (menu, position limits, a position link to "BackGround3"). Start
 * looks up the rod's record, sets up the paper's liquid container and calls Update once. Each
 * Update draws along the rod while it is held in contact, caps the paper's liquid, turns a raised
 * intDates[0] flag into a new spot, handles physics while dragged, and refreshes the shared link
 * data. The trigger callbacks switch rod contact on and off.
 */
using UnityEngine;
using System;

public class chm_chu_066_Paper : MonoBehaviour
{
	/// <summary>
	/// The lab record built in Awake; every method here reads or writes it, and other objects reach
	/// the paper through its entry in Lab3D.labObjs.
	/// </summary>
	private LabObjectChem labObj;
	/* Build the scene objects and settings that need to exist when our script first runs.
 */
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void  Awake ()
	{
		labObj = new LabObjectChem ();
		
		labObj.gmeObj = gameObject;
		//every object with different gameObj.name
		gameObject.name = ("Object_" + Lab3D.ObjNameNO++); 
		labObj.name = gameObject.name;
		labObj.showName = "Paper" + (Lab3D.ObjNameNO - 1);
		
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu ();
		// Three menu entries, each with state 2; iCount must equal the length of strMenu, which is
		// allocated from it.
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.iMenuState [0] = 2;
		labObj.labMenu.iMenuState [1] = 2;
		labObj.labMenu.iMenuState [2] = 2;
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
		labObj.labMenu.strMenu [0] = "Open/Close";
		labObj.labMenu.strMenu [1] = "More";
		labObj.labMenu.strMenu [2] = "Settings";
		labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
		
		labObj.prefabName = "PP_chm_chu_066_Paper";
		labObj.parentName = String.Empty;
		
		labObj.settingDialogName = "DialogPropertyEditor";
		
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		
		//for rigidbody objs's position Auto Fix, zero is disabled
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		// The limits sit 0.005 inside the desktop bounds on x and z but not on y, and limit type 2
		// adjusts each axis back inside them.
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		//position limit type 0:no limit 1:hard limit 2:auto adjust 
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		
		//for rigidbody objs's velocity FIX, zero is disabled
		labObj.limitMinVelocity = Vector3.zero;
		//velocity limit type   0:no limit  1:hard limit  2:auto adjust  
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		
		//for rigidbody objs's eulerAngles FIX, zero is disabled
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		//eulerAngles limit type   0:no limit  1:hard limit   
		labObj.limitEXType = 1;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		
		//---Link to other objects' properties
		Lab3D.LinkToProperty linkToProperty;
		
		// The position stored here is refreshed every frame by UpdateLinkToPropertys, so objects
		// linked to the paper see where it is now.
		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "position";
		linkToProperty.linkNameSW = "BackGround3";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.rangeMin.y = 0;
		linkToProperty.yRevType = 1;
		labObj.linkToPropertys.Add (linkToProperty);
		Lab3D.AddTCBoxA (labObj, "BackGround3");
		
		// Slot 0 is the drop flag that Update reads and clears by index, so it has to exist before
		// the first Update.
		labObj.intDates.Add (0);
		
		Lab3D.labObjs.Add (labObj);
	}
	
	/* Initialize property(ies) after Awake().
*/
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void  Start ()
	{	
		// The rod's record is looked up here, not in Awake, so the rod's own Awake has already
		// registered it.
		labBoLiBang = Lab3D.FindLabObjectByGameObject (gmeBoLiBang) as LabObjectChem;
		
		labObj.labRongQi.cutPlanePosition = Vector3.zero;
		labObj.labRongQi.maxHeightQD = 0.03f;
		
		labObj.chemContainer.fMaxV = 0.000001f;
		labObj.chemContainer.isAutoFanYing = true;
		labObj.chemContainer.fanYingSpeed = 1f;
		labObj.chemContainer.isHydrogenion = true;
		labObj.chemContainer.isDissolving = false;
		
		// Sets rotation to identity and then rotates by the saved Euler angles, which gives the
		// stored orientation.
		gameObject.transform.position = labObj.position0;
		gameObject.transform.rotation = Quaternion.identity;
		gameObject.transform.Rotate (labObj.eulerAngles0);
		gameObject.transform.localScale = labObj.scale0;
		
		if (labObj.isRigidbody) {
			gameObject.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			gameObject.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;						
		} 

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// Calling Update once applies the new state in the first frame.
		Update ();

	}
	
	/* Update gameobject(apply properties on screen and all environments):
 */
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void  Update ()
	{
		// The rod only draws while it touches the paper (getBLB), the mouse is held (mouseState 1)
		// and the rod is on the "position_y" layer.
		if (getBLB && Lab3D.mouseState == 1 && gmeBoLiBang.layer == LayerMask.NameToLayer ("position_y")) {
			labObj.intDates [0] = 0;
			if (labBoLiBang.chemContainer.all_yeti_tiji > 0) {
				timeAttachPaper = 3f;
				DGOrBLB = 1;
				// Takes 0.0005 from the rod's liquid each frame of drawing, so the line stops once
				// the rod is dry.
				labBoLiBang.chemContainer.all_yeti_tiji -= 0.0005f;
				timeAttachPaper -= Time.deltaTime;
				
				// isAddLine is true only after a frame without drawing, so each new touch starts
				// its own LineRenderer under the paper.
				if (isAddLine) {
					GameObject gmeLine = Instantiate (Line, Line.transform.position, Quaternion.identity);
					gmeLine.transform.SetParent (transform);
					lineRender = gmeLine.GetComponent<LineRenderer> ();
					count = 0;
					isAddLine = false;
				}
				
				moveTimeByBLB += Time.deltaTime;
				// Adds one vertex about every 0.1 s rather than every frame.
				if (moveTimeByBLB >= 0.1f) {
					count++;
					moveTimeByBLB = 0;
					lineRender.SetVertexCount (count);
					
					float lineX;
					// Keeps the vertex on the paper. Example: paper x 1.0, rod x 1.1, gap 0.1 >
					// 0.046 with the rod to the right, so lineX = 1.046.
					if (Mathf.Abs (gmeBoLiBang.transform.position.x - transform.position.x) > 0.046f) {
						if (gmeBoLiBang.transform.position.x < transform.position.x)
							lineX = transform.position.x - 0.046f;
						else
							lineX = transform.position.x + 0.046f;
					} else {
						lineX = gmeBoLiBang.transform.position.x;
					}
					
					float lineY;
					if (Mathf.Abs (gmeBoLiBang.transform.position.y - transform.position.y) > 0.032f) {
						if (gmeBoLiBang.transform.position.y < transform.position.y)
							lineY = transform.position.y - 0.032f;
						else
							lineY = transform.position.y + 0.032f;
					} else {
						lineY = gmeBoLiBang.transform.position.y;
					}
					
					// z of -0.001 puts the line just in front of the paper.
					lineRender.SetPosition (count - 1, new Vector3 (lineX, lineY, -0.001f));
				}
			} else {
				// A dry rod ends contact, and the rest of this frame's Update is skipped.
				getBLB = false;
				return;
			}
		} else {
			// Without contact the timer resets and the next touch makes a new line.
			moveTimeByBLB = 0;
			isAddLine = true;
		}
		
		// Limits the paper to 0.05 of liquid by scaling every component. Example: total 0.08 gives
		// fScale 0.625, bringing it back to 0.05.
		if (labObj.chemContainer.all_yeti_tiji > 0.05f) {
			float fScale = 0.05f / labObj.chemContainer.all_yeti_tiji;
			for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
				labObj.chemContainer.yp_mol [i] = labObj.chemContainer.yp_mol [i] * fScale;
				labObj.chemContainer.yp_zhiliang [i] = labObj.chemContainer.yp_zhiliang [i] * fScale;
				labObj.chemContainer.yp_tiji [i] = labObj.chemContainer.yp_tiji [i] * fScale;
			}
		}
		
		// intDates[0] set to 1 signals a drop landing on the paper.
		if (labObj.intDates [0] == 1) {
			// If the rod has just drawn, the drop signal is used up and ignored.
			if (DGOrBLB == 1) {
				DGOrBLB = 0;
				labObj.intDates [0] = 0;
				return;
			}
			
			// gmeSurface has 21 slots, so the count can go from 0 to 20 and still index inside it.
			if (DianDiCount <= 20) {
				Vector3 dropPosition = new Vector3 (gmeDiGuan.transform.position.x, transform.position.y + 0.001f, 0);
				bool isExisted = false;
				// Slots fill in order, so the first null ends the used part; a spot within 0.004
				// in x of the dropper counts as already there.
				for (int i = 0; i < gmeSurface.Length; i++) {
					if (gmeSurface [i] == null)
						break;
					if (Mathf.Abs (gmeSurface [i].transform.position.x - dropPosition.x) < 0.004f)
						isExisted = true;
				}
				
				// The new spot starts at zero scale, just above the paper's surface, under the
				// dropper's x.
				if (!isExisted) {
					gmeSurfaceBottom = Instantiate (SurfaceBottom);
					gmeSurface [DianDiCount] = gmeSurfaceBottom;
					DianDiCount++;
					gmeSurfaceBottom.transform.SetParent (transform);
					gmeSurfaceBottom.transform.position = new Vector3 (gmeDiGuan.transform.position.x, transform.position.y + 0.001f, 0);
					gmeSurfaceBottom.transform.localRotation = Quaternion.identity;
					gmeSurfaceBottom.transform.localScale = new Vector3 (0, 0, 0);
					dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer> ().material;
					// Starts the growth timer at 1 only when no spot is currently growing.
					if (!isBottomEnabled) {
						isBottomEnabled = true;
						baseScaleBottom = 1f;
					}
				}
			}
			labObj.intDates [0] = 0;
		}
		
		if (isBottomEnabled) {
			baseScaleBottom -= Time.deltaTime;
			gmeSurfaceBottom.transform.localScale += new Vector3 (3f, 0.4f, 0.2f) * Time.deltaTime;
			// baseScaleBottom falls below 0.1 after just over 0.9 s, when the scale is about (2.7,
			// 0.36, 0.18); it is then set to the full (3, 0.4, 0.2).
			if (baseScaleBottom < 0.1f) {
				isBottomEnabled = false;
				gmeSurfaceBottom.transform.localScale = new Vector3 (3f, 0.4f, 0.2f);
			}
		}
		
		// While the paper is dragged its Rigidbody sleeps with no gravity and no velocity;
		// otherwise the record's settings come back.
		if (gameObject.layer == LayerMask.NameToLayer ("position_y") && Lab3D.mouseState == 1) {
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			// Keeps only vertical velocity, so the paper can fall but not slide.
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}
		
		// Links are refreshed before and after FixPosition and FixVelocity, so other objects read
		// positions after the limits are applied.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}
	
	/* After update's done, update labObject(collect the final properties that user may changed and return from environment).
 */
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void  UpdateLinkByPropertys ()
	{
	   
	}
	
	/* Update linkToPropertys for other gameobjects:
 */
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void  UpdateLinkToPropertys ()
	{
		// Only "position" links are handled; other link types keep their stored values.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			switch (linkToProperty.linkType) {
			case "position":
				linkToProperty.position = labObj.gmeObj.transform.position;
				break;
			}
		}
	}
	
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void  UpdateTransFormForLink ()
	{
		// Dragging takes priority, so links do not move the paper while it is held.
		if (gameObject.layer == LayerMask.NameToLayer ("position_y") && Lab3D.mouseState == 1)
			return;
		
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != "velocity") {				
				if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
					labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				// A non-velocity link makes the paper kinematic and places it at the source's
				// position plus the stored offset.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			} else {
				// A velocity link only copies the linked object's z, and only while dragged or
				// when it is the paper's only link.
				if (labObj.gmeObj.layer == LayerMask.NameToLayer ("position_y") || labObj.linkedTos.Count == 1) {
					GameObject gmeLinkOBJ = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkOBJ.transform.position.z);
				}
			}
		}
		
	}
	
	public GameObject SurfaceBottom;
	private GameObject gmeSurfaceBottom;
	public GameObject gmeTestPaper;
	public GameObject gmeDiGuan;
	
	public GameObject gmeBoLiBang;
	public GameObject Line;
	private LineRenderer lineRender;
	private bool getBLB = false;
	private float moveTimeByBLB;
	
	private float timeAttachPaper;
	private int DianDiCount;
	/// <summary>
	/// Holds the drop spots in order of creation; 21 slots match the limit DianDiCount &lt;= 20.
	/// </summary>
	private GameObject[] gmeSurface = new GameObject[21];
	/// <summary>
	/// Set to 1 while the rod draws, so that the next drop flag is ignored once.
	/// </summary>
	private int DGOrBLB = 0;


	int count;
	private LabObjectChem labBoLiBang;

	Material dotMaterialBottom;

	float baseScaleBottom;
	bool isBottomEnabled = false;

	/// <summary>
	/// Starts false; the first Update without rod contact sets it true.
	/// </summary>
	bool isAddLine = false;
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerEnter (Collider other)
	{
		// Contact counts only for the assigned rod object; other colliders are ignored.
		if (other.gameObject == gmeBoLiBang) {
			getBLB = true;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerExit (Collider other)
	{
		// Leaving contact stops drawing, and the next Update resets the line timer.
		if (other.gameObject == gmeBoLiBang) {
			getBLB = false;
		}
	}
}
