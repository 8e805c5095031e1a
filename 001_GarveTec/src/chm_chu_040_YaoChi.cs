/*
 * Drives a spoon-like lab object that takes a solid reagent from one container and delivers it to
 * another. Awake registers a LabObjectChem in Lab3D.labObjs with its menu and desktop limits, and
 * Start fills the container's step tables. Each Update does two things while the object is on the
 * Ignore Raycast layer and Lab3D.mouseState is 1: it raycasts against Lab3D.Players, poses the
 * spoon at a matching container, and sets isAddYP or isDelYP. When mouseState is 0, a set flag
 * starts the GetYP, DelYP or DelYPToShaoBei coroutine. While PS plays, Update moves mass into
 * labAddYPByYC, then redraws, recomputes mass and refreshes links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class chm_chu_040_YaoChi : MonoBehaviour 
{
	//……物体的主体
	GameObject gmeObjMain;
	//……这里储存的所有关键的属性
	LabObjectChem labObj;

//……子物体
		//…………物体
		GameObject gmeBody;
		/// <summary>
		/// Plays the visible stream of reagent leaving the spoon. Update treats PS.isPlaying as the
		/// signal to transfer mass, so starting or stopping it controls the pour.
		/// </summary>
		public ParticleSystem PS;
		/// <summary>
		/// Symbol of the solid taken in GetYP. DelYP and DelYPToShaoBei use it to look up colour,
		/// and Update uses it to find and add the mass.
		/// </summary>
		string YPname;
		/// <summary>
		/// Mass of YPname held in the spoon, read on the first frame PS plays and then used as a
		/// rate per second. Zero means "not read yet", so the pour coroutines reset it to 0 when
		/// they finish.
		/// </summary>
		float YPZhiLiangInYC;

//……手柄操作
		bool isAddYP;
		/// <summary>
		/// Both flags are set during hover and used once on release: Update clears each one after
		/// starting its coroutine.
		/// </summary>
		bool isDelYP;
		

        GameObject gmeRongQi;//药匙对应的目标容器
        /// <summary>
        /// Registry entry of the container that receives reagent. It is set only on the two
        /// delivery paths, never on the pickup path.
        /// </summary>
        LabObjectChem labAddYPByYC;

        GameObject gmeLiquidMesh;
        GameObject gmeGasMesh;
        GameObject gmeSolidMesh;
        GameObject gmeSolidMeshFenMo;
        /// <summary>
        /// Holds granule meshes LabRongQi_SolidKeLi0 to 9, found by prefix in Awake and passed by
        /// ref to DrawAll.
        /// </summary>
        GameObject[] gmeSolidMeshKeLi = new GameObject[10];

        /// <summary>
        /// Set whenever the spoon is snapped to a container, so the no-hit branch resets the pose
        /// only once after leaving. Cleared while PS plays so a pour is not interrupted.
        /// </summary>
        bool isFirstChangePosition;
        /// <summary>
        /// Names are matched with StartsWith, so overlapping prefixes ("Shaobei" and
        /// "ShaobeiInYaochi", "Yaochi" and "YaochiRongqi") all count as allowed. Only allowed or
        /// not is decided here; the finer split happens later by name.
        /// </summary>
        string[] CanAddYPByYC = new string[8];
        GameObject gmeChild;

        /// <summary>
        /// Looked up lazily in Update, and only in VR.
        /// </summary>
        GameObject Controller_right;
        GameObject Controller_left;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Awake()
		{
			{//……物体系统成员
				gmeObjMain=gameObject;
                // The shared counter makes each lab object's name unique. labObj.name copies this
                // value below, so the rename must come first.
                gmeObjMain.name = "OBJ_NAME_HEAD" + Lab3D.ObjNameNO++;

                {//……操作
                    CanAddYPByYC[0] = "Shaobei";
                    CanAddYPByYC[1] = "ShaobeiInYaochi";
                    CanAddYPByYC[2] = "ShaobeiInYaochiNoBottle";
                    CanAddYPByYC[3] = "Shiguan";
                    CanAddYPByYC[4] = "ShiguanInYaochi";
                    CanAddYPByYC[5] = "Yaochi";
                    CanAddYPByYC[6] = "ShiguanYongyaoguanInYaochi";
                    CanAddYPByYC[7] = "YaochiRongqi";
                }

                {//……子物体
                    // Only the body mesh's shadow mode is toggled in Update.
                    gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SJG_shiguan_A");
                    // Stopped here and again in Start so no pour is under way before a target
                    // exists.
                    PS.Stop();

                    gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LabRongQi_Liquid");
                    gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LabRongQi_Gas");
                    gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LabRongQi_Solid");
                    gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LabRongQi_SolidFenMo");
                    // The count of 10 matches the length of gmeSolidMeshKeLi.
                    for(int i = 0;i<10;i++)
                        gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LabRongQi_SolidKeLi"+i);
                    
                }

                {//……初始化物体系统
                    labObj = new LabObjectChem();
                    labObj.gmeObj = gmeObjMain;
                    labObj.name = gmeObjMain.name;
                    labObj.parentName = string.Empty;
                    {//……物体的基本属性
                        labObj.prefabName = "OBJ_PREFAB_NAME";
                        labObj.type = "OBJ_TYPE";
                        // Start puts the transform back to these captured values.
                        labObj.position0 = transform.position;
                        labObj.eulerAngles0 = transform.eulerAngles;
                        labObj.scale0 = transform.localScale;
                        labObj.isCastShadows = true;
                    }
                    {//……物体的联系属性
                        labObj.isRigidbody = false;
                        labObj.isUseGravity = false;
                        labObj.isKinematic = false;
                        labObj.mass = 0f;
                        labObj.limitPXType = 2;
                        labObj.limitPYType = 2;
                        labObj.limitPZType = 2;
                        // Only y is raised: with desktopMin.y = 0.8 the lower y bound is 0.806,
                        // while x, z and the upper bound use the desktop bounds as they are.
                        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
                        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
                    }
                    Lab3D.AddTCBoxA(labObj, "OBJ_TYPE");
                    {//……初始化菜单
                        labObj.isMenuEnable = true;
                        {//……菜单内容
                            labObj.labMenu = new LabMenu();
                            labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
                            // iCount and both arrays must agree at 4 entries; each entry gets
                            // state 2.
                            labObj.labMenu.iCount = 4;
                            labObj.labMenu.strMenu = new string[4];
                            labObj.labMenu.iMenuState = new int[4];
                            labObj.labMenu.strMenu[0] = "设置挥发完全";
                            labObj.labMenu.iMenuState[0] = 2;
                            labObj.labMenu.strMenu[1] = "开始挥发";
                            labObj.labMenu.iMenuState[1] = 2;
                            labObj.labMenu.strMenu[2] = "开始燃烧";
                            labObj.labMenu.iMenuState[2] = 2;
                            labObj.labMenu.strMenu[3] = "停止燃烧";
                            labObj.labMenu.iMenuState[3] = 2;
                        }
                    }
                    // Once added here, Lab3D.FindLabObjectByGameObject and FindLabObjectByGuid can
                    // resolve this object for other scripts.
                    Lab3D.labObjs.Add(labObj);
				}
            }
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
		{
            {//……部件初始化
                PS.Stop();
                gmeChild = Lab3D.GetChildGameObjectStartsWith(gameObject, "Core");
            }
            {//……容器设置数据
                //液体态容器
                labObj.labRongQi.HRCount = 5;
                labObj.labRongQi.degStep = 6f;
                labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
                labObj.labRongQi.HRStep[0, 0] = 0.0010f;
                labObj.labRongQi.HRStep[0, 1] = 0.0041f;
                labObj.labRongQi.HRStep[1, 0] = 0.0020f;
                labObj.labRongQi.HRStep[1, 1] = 0.0060f;
                labObj.labRongQi.HRStep[2, 0] = 0.0030f;
                labObj.labRongQi.HRStep[2, 1] = 0.0081f;
                labObj.labRongQi.HRStep[3, 0] = 0.0040f;
                labObj.labRongQi.HRStep[3, 1] = 0.0112f;
                labObj.labRongQi.HRStep[4, 0] = 0.0050f;
                labObj.labRongQi.HRStep[4, 1] = 0.0135f;

                // Called only after the HR table is filled; the HV table is filled afterwards.
                labObj.labRongQi.CreatInitMesh(true, true, true);

                //气体态容器
                labObj.labRongQi.HVCount = 5;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i = 0;
                labObj.labRongQi.HVStep[i, 0] = 0.0020f;
                labObj.labRongQi.HVStep[i, 1] = 0.6f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0030f;
                labObj.labRongQi.HVStep[i, 1] = 1.5f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0035f;
                labObj.labRongQi.HVStep[i, 1] = 2.7f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0042f;
                labObj.labRongQi.HVStep[i, 1] = 4.2f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0045f;
                labObj.labRongQi.HVStep[i, 1] = 6.5f;
                i++;
            }
            {//……关键物理系统初始化
                // Maximum volume comes from the last HV row's second column scaled by 1e-6: 6.5 ×
                // 1e-6 = 6.5e-6. The HV table must therefore be complete before this line.
                labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
                LabRongQi.initGasDX(labObj.chemContainer);
                {//……关键值初始化
                    labObj.gmeObj.transform.position = labObj.position0;
                    // Resets to identity and then applies eulerAngles0, which rebuilds the
                    // rotation captured in Awake instead of adding to the current one.
                    labObj.gmeObj.transform.rotation = Quaternion.identity;
                    labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
                    labObj.gmeObj.transform.localScale = labObj.scale0;
                    // Awake sets isRigidbody to false, so this block is skipped unless that value
                    // changes.
                    if (labObj.isRigidbody)
                    {
                        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                    }
                    Lab3D.FixPosition(labObj);
                    Lab3D.FixVelocity(labObj);
                }
            }
            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
            // Running Update once here sets meshes, mass and link positions before the first
            // regular frame.
            Update();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        void LateUpdate()
		{
			// Nothing is done here while the stream plays.
			if (PS.isPlaying)
			{
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
		{
            if (CameraMain_S.IsVR)
            {
                // Lookups are retried every frame until at least one controller is found, since
                // Find returns null for a missing object.
                if (Controller_right == null && Controller_left == null)
                {
                    Controller_left = GameObject.Find("CONTROLLER_LEFT_NAME");
                    Controller_right = GameObject.Find("VR_HTC_R");
                }
            }
            // While an iTween component is attached, the layer is forced to 0. That keeps the
            // hover block below from running during a tween.
            if (transform.GetComponent<iTween>() != null)
			{
                gmeObjMain.layer = 0;
			}

			if(gmeObjMain.layer==LayerMask.NameToLayer("Ignore Raycast"))
			{
                if (Lab3D.mouseState == 1)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // In VR, the controller's pointer ray replaces the mouse ray when this object
                    // is ShowLine.UseObj and no mouse click started this frame.
                    if (CameraMain_S.IsVR && !Input.GetMouseButtonDown(0) && ShowLine.UseObj == gameObject)
                        ray = new Ray(ShowLine.VRcontroller_obj.transform.position, ShowLine.VRcontroller_dir);
                    // Only colliders on the Link layer within 100 units can be targets.
                    LayerMask mask = 1 << LayerMask.NameToLayer("Link");
                    LabObjectChem labHit = null;
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100f, mask))
                    {
                        //计算设备容器和本身位置
                        foreach (GameObject player in Lab3D.Players)
                        {
                            // Only hits on one of Lab3D.Players are handled, and the break at the
                            // end stops after the first matching player.
                            if (hit.transform != player.transform)
                                continue;
                            GameObject gmeHit = hit.transform.gameObject;
                            bool isCanAdd = false;
                            for (int j = 0; j < CanAddYPByYC.Length; j++)
                            {
                                if (gmeHit.name.StartsWith(CanAddYPByYC[j]))
                                {
                                    labHit = Lab3D.FindLabObjectByGameObject(gmeHit) as LabObjectChem;
                                    isCanAdd = true;
                                    break;
                                }
                            }
                            // When isCanAdd is false, the || short-circuits, so labHit is not
                            // read. A sealed container (isMiFeng) also clears all targeting.
                            if (!isCanAdd || labHit.chemContainer.isMiFeng)
                            {
                                isAddYP = false;
                                isDelYP = false;
                                gmeRongQi = null;
                            }
                            else if (!isHaveSolid())
                            {
                                //取药
                                if (gmeHit.name.StartsWith("Yaochi"))
                                {
                                    // The spoon is snapped to the target's mouth and laid flat at
                                    // z = 90. Setting isMouseCtrlButton marks the spoon as placed.
                                    gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeHit, "CONTAINER_MOUTH").transform.position;
                                    gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 90);
                                    isAddYP = true;
                                    isFirstChangePosition = true;
                                    Lab3D.isMouseCtrlButton = true;
                                    gmeRongQi = gmeHit;
                                }
                            }
                            else if ((gmeHit.name.StartsWith("Shaobei") && !gmeHit.name.StartsWith("ShaobeiInYaochi")) || gmeHit.name.StartsWith("ShiguanYongyaoguanInYaochi") || gmeHit.name.StartsWith("YaochiRongqi"))
                            {
                                //倒入直立的容器
                                Vector3 angles = hit.transform.localEulerAngles;
                                // Delivery into these containers happens only when the target's
                                // local z angle is within 0.01 of zero.
                                if (Math.Abs(angles.z) <= 0.01f)
                                {
                                    Vector3 pos = Vector3.zero;
                                    if (gmeHit.name.StartsWith("Shaobei"))
                                    {
                                        Vector3 scale = hit.transform.Find("Shaobei").localScale;
                                        // Height scales with the beaker mesh relative to 0.513.
                                        // For example, scale.x = 1.026 gives a rate of 2, so the
                                        // spoon sits 2 × 0.12 + 0.015 = 0.255 above the beaker,
                                        // 0.08 to the right, with z forced to 0.
                                        float scaleRate = scale.x / 0.513f;
                                        pos = new Vector3(hit.transform.position.x + 0.08f, scaleRate * 0.12f + 0.015f + hit.transform.position.y, 0f);
                                    }
                                    else
                                    {
                                        // The other two container kinds use a fixed offset of 0.08
                                        // across and 0.05 up.
                                        pos = new Vector3(hit.transform.position.x + 0.08f, hit.transform.position.y + 0.05f, 0f);
                                    }
                                    gmeObjMain.transform.position = pos;
                                    gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                                    isDelYP = true;
                                    isFirstChangePosition = true;
                                    Lab3D.isMouseCtrlButton = true;
                                    gmeRongQi = gmeHit;
                                    labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                }
                            }
                            else
                            {
                                //伸入容器
                                Lab3D.mouseState = 0;
                                gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeHit, "CONTAINER_MOUTH").transform.position;
                                gmeRongQi = gmeHit;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                isFirstChangePosition = true;
                                // Tilted-pour targets mirror the spoon around y and use z = 90 −
                                // tilt; otherwise z = tilt + 90. For a tilt of 30, that gives z =
                                // 60 mirrored, or z = 120 unmirrored.
                                if (labHit.labRongQi.isQingDao || (labHit.gmeObj.name.StartsWith("ShaobeiInYaochi") && labHit.gmeObj.transform.localEulerAngles.z <= 90f))
                                    gmeObjMain.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                                else
                                    gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                                isDelYP = true;
                                Lab3D.isMouseCtrlButton = true;
                            }
                            break;
                        }
                    }
                    else if (isFirstChangePosition)//每次离开容器后，只设置移动一次。
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        isFirstChangePosition = false;
                        Lab3D.isMouseCtrlButton = false;
                        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
                        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
                        gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
                        gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
			}

            // mouseState 0 means the button is released, or it was forced to 0 above. Each flag
            // starts its coroutine once and is then cleared.
            if (Lab3D.mouseState == 0)
            {
                if (isAddYP)
                {
                    Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    // Moves to 0.08 short of the container's centre along the line from the spoon
                    // over 1 s. GetYP waits that same 1 s before continuing.
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.08f, 1f);
                    StartCoroutine("GetYP");
                    isAddYP = false;
                }
                if (isDelYP)
                {
                    if ((gmeRongQi.name.StartsWith("Shaobei") && !gmeRongQi.name.StartsWith("ShaobeiInYaochi")) || gmeRongQi.name.StartsWith("ShiguanYongyaoguanInYaochi") || gmeRongQi.name.StartsWith("YaochiRongqi"))
                    {
                        // Tips the spoon to x = −40 over 1 s while keeping y and z. DelYPToShaoBei
                        // pours during that same second.
                        iTween.RotateTo(gmeObjMain, new Vector3(-40f, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                        StartCoroutine("DelYPToShaoBei");
                    }
                    else
                    {
                        Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                        // The stand-off grows with the spoon's scale: localScale.x = 2 gives 0.17.
                        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1f);
                        StartCoroutine("DelYP");
                    }
                    isDelYP = false;
                }
            }

            //……倒出药品
            if (PS.isPlaying)
            {
                // Clearing this keeps the no-hit branch from moving the spoon away in the middle
                // of a pour.
                isFirstChangePosition = false;
                // Reads the mass once, on the first playing frame. It stays until a pour coroutine
                // resets it to 0.
                if (YPZhiLiangInYC == 0 && labObj.chemContainer.GetYPIndex(YPname) != -1)
                    YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)];
                if ((gmeRongQi.name.StartsWith("Shaobei") && !gmeRongQi.name.StartsWith("ShaobeiInYaochi")) || gmeRongQi.name.StartsWith("ShiguanYongyaoguanInYaochi") || gmeRongQi.name.StartsWith("YaochiRongqi"))
                {
                    // Rate 1× over DelYPToShaoBei's 1 s of play gives about the whole held mass in
                    // total.
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
                }
                else
                {
                    // Rate 2× over DelYP's 0.5 s of play gives about the same total. The Core
                    // child rocks at 70 degrees per second, and its direction depends on which
                    // side of 90 the target's world z angle lies.
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2f);
                    if (gmeRongQi.transform.eulerAngles.z < 90)
                        gmeChild.transform.Rotate(new Vector3(70, 0, 0) * Time.deltaTime);
                    else
                        gmeChild.transform.Rotate(new Vector3(-70, 0, 0) * Time.deltaTime);
                }
            }

            // Shadows are forced on when set globally; otherwise they are on only while the object
            // is on the Ignore Raycast layer.
            if (Lab3D.isAlwaysShowShadow)
                gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            else
            {
                if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
                    gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                else
                    gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }

            // Redraws the liquid, gas and solid meshes from the container state every frame, then
            // DealYiChu runs on the same state.
            labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
            labObj.labRongQi.DealYiChu(labObj);

            //……质量
            labObj.mass = 0;
            Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rigidbody != null)
                labObj.mass = rigidbody.mass;
            // Chemical mass is added in kilograms minus all_fuli: with all_zhi_liang = 500 it adds
            // 0.5. The object's own mass comes from a Rigidbody if one is present, and 0
            // otherwise.
            labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
            foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
            {
                LabObject labLinkedBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
                // Linked objects on the Ignore Raycast layer while mouseState is 1 are left out of
                // the total.
                if (Lab3D.mouseState == 1 && labLinkedBy.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast"))
                    continue;
                labObj.mass += labLinkedBy.mass;
            }

            // Order matters: properties are published, links are resolved and applied, position
            // and velocity are clamped, then properties are published again so linked objects read
            // the clamped position.
            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
            Lab3D.UpdateLinkTos(labObj);
            UpdateTransFormForLink();
            Lab3D.FixPosition(labObj);
            Lab3D.FixVelocity(labObj);
            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
		}

        /// <summary>
        /// Removes particles of ps relative to another container. For tilted-pour containers, a
        /// particle outside every container is removed. Otherwise, a particle below the container's
        /// first HRStep height in local y is removed. A particle is removed by moving it far away
        /// and setting its lifetime to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
        {
            var labOther = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
            // The buffer is sized to the current count, and only the v particles actually returned
            // are processed and written back.
            ParticleSystem.Particle[] particleParticles = new ParticleSystem.Particle[ps.particleCount];
            int v = ps.GetParticles(particleParticles);             //获取所有粒子
            for (int i = 0; i < v; ++i)                             //遍历  
            {
                Vector3 posRLocalParticle = labOther.gmeObj.transform.InverseTransformPoint(particleParticles[i].position);
                float posRLocalParticleY = posRLocalParticle.y;
                if (labOther.labRongQi.isQingDao)
                {
                    float posRLocalYAxis;
                    if (LabRongQi.WorldPositionInWitchRongQi(particleParticles[i].position, out posRLocalYAxis) == null)
                    {
                        particleParticles[i].position = new Vector3(0, 0, 10000);
                        particleParticles[i].remainingLifetime = 0;          //粒子寿命为0    
                    }
                    continue;
                }
                if (posRLocalParticleY < labOther.labRongQi.HRStep[0, 0])      //小于最池底高
                {
                    particleParticles[i].position = new Vector3(0, 0, 1000);
                    particleParticles[i].remainingLifetime = 0;          //粒子寿命为0    
                }
            }
            ps.SetParticles(particleParticles, v);
        }

        //试剂是否含有固体
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool isHaveSolid()
        {
            // Returns true at the first entry whose wutai is 固. An empty reagent list gives false.
            bool b = false;
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai == "固")
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLinkByPropertys()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLinkToPropertys()
        {
            // Copies the current position into every outgoing link property so objects linked to
            // this one can follow it.
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.position = labObj.gmeObj.transform.position;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTransFormForLink()
        {
            // Link positions are not applied while the object is on the Ignore Raycast layer and
            // mouseState is 1.
            if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1)
                return;
            foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
            {
                // Links of any other type snap to the linked property's position plus the stored
                // offset. "LINK_TYPE" links copy only the linked object's z, and only while on the
                // Ignore Raycast layer or when it is the sole link. With several links, the last
                // one applied wins.
                if (linkedTo.linkType != "LINK_TYPE")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1)
                {
                    GameObject gmeLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkTo.transform.position.z);
                }
            }
        }

        //添加YP
        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator GetYP()
		{
            yield return new WaitForSeconds(1f);
            // Lifts the spoon to 0.07 above the container mouth, keeping x and forcing z to 0.
            iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x, gmeRongQi.transform.Find("CONTAINER_MOUTH").position.y + 0.07f, 0f), 1f);
            LabObjectChem labOther = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
            bool isGetSolid = false;
            for (int i = 0; i < labOther.chemContainer.yp.Count; i++)
            {
                if (labOther.chemContainer.yp[i].wutai == "固")
                {
                    // Reagent is taken only when the bottle holds at least 1 g. The spoon receives
                    // 0.5 ml, and the bottle loses the same 0.5 ml (0.5 × density / molar mass).
                    // Only the first solid found is considered.
                    if (labOther.chemContainer.yp_zhiliang[i] >= 1f)
                    {
                        YPname = labOther.chemContainer.yp[i].symbol;
                        isGetSolid = true;
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
                        labOther.chemContainer.yp_mol[i] -= 0.5f * labOther.chemContainer.yp[i].midu / labOther.chemContainer.yp[i].fenziliang;
                        LabRongQi.UpdateChemContainer(labOther.chemContainer, 0f);
                    }
                    // Leaves after the first solid whether or not it had enough mass.
                    break;
                }
            }
            yield return new WaitForSeconds(0.5f);
            // Tilts to z = 13 over 0.5 s, which matches the wait that follows.
            iTween.RotateTo(gmeObjMain, new Vector3(0f, 0f, 13f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            if (isGetSolid)
            {
                // Clearing and re-adding leaves the spoon holding only 0.5 ml of YPname, even
                // though 0.5 ml was already added above.
                labObj.chemContainer.ClearYP();
                labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
            }
		}


		//删除YP
		[MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator DelYP()
        {
            // Waits for the 1 s MoveTo started in Update, then plays the stream for 0.5 s while
            // Update transfers at the 2× rate.
            yield return new WaitForSeconds(1f);
            PS.Play();
            ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
            PS.startSize = 0.0001f;
            yield return new WaitForSeconds(0.5f);
            PS.Stop();
            PS.Clear();
            labObj.chemContainer.ClearYP();
            // Reset so the next pour reads the mass again.
            YPZhiLiangInYC = 0f;
            Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
            // Backs off 0.08 × spoon scale from the mouth along the approach line. Rotations of
            // the spoon and of the Core child are reset once the 0.8 s wait is over.
            iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "CONTAINER_MOUTH").transform.position - dir.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1f);
            yield return new WaitForSeconds(0.8f);
            iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 0.5f);
            iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
        }

        //倒入YP到烧杯
        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator DelYPToShaoBei()
        {
            // Starts immediately, alongside the 1 s RotateTo begun in Update, and plays for 1 s at
            // the 1× transfer rate.
            PS.Play();
            ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
            yield return new WaitForSeconds(1f);
            PS.Stop();
            PS.Clear();
            YPZhiLiangInYC = 0f;
            iTween.RotateTo(gmeObjMain, Vector3.zero, 1f);
            // The stream is stopped and cleared, and the mass cache reset, before the spoon's
            // contents are emptied.
            labObj.chemContainer.ClearYP();
        }
}
