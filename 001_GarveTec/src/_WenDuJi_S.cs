/*
 * Simulates a reading value, fWenDu, for one lab object and draws it as a scale bar plus a
 * magnified camera view. Awake clones the camera's render texture, names the object, and registers
 * a LabObject describing its limits, link point and menu with Lab3D. Each Update moves fWenDu
 * toward a target: the ambient value outside any container, or the container's wendu inside one,
 * adjusted for depth and scene. It then resizes the bar, moves the camera and panel to the bar's
 * top, and handles dragging, links, and position and velocity limits.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _WenDuJi_S : MonoBehaviour
{
    /// <summary>
    /// Found again in Awake as the child whose name starts with "_cot", so any Inspector value is
    /// replaced. It is the attachment point used for the first link property and for Ball offsets.
    /// </summary>
    public UnityEngine.GameObject gmeLinkToCenter;
    public UnityEngine.GameObject gmeKeDu;
    public UnityEngine.GameObject gmeCamera;
    public UnityEngine.GameObject gmeShow;

    private RenderTexture renderTexture;
    private UnityEngine.GameObject gmeTextNoraml;
    private UnityEngine.GameObject gmePointText;

    /// <summary>
    /// Current reading. It changes by rate times Time.deltaTime, so it approaches its target
    /// gradually rather than jumping.
    /// </summary>
    [HideInInspector]
    public float fWenDu;

    LabObject labObj;

    float halfR;

    private const string objNamePrefix = "wenduji";
    private const string directReadSceneName = "WenDuJiDirectScene";
    private const string heatSceneName = "WenDuJiHeatScene";

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
    {
        if (gmeCamera != null)
        {
            // Each instance gets its own copy of the shared target texture, so several copies in
            // the scene do not draw into one image.
            renderTexture = Instantiate(gmeCamera.GetComponent<Camera>().targetTexture);
            gmeCamera.GetComponent<Camera>().targetTexture = renderTexture;
        }
        if (gmeShow != null)
        {
            if (renderTexture != null)
                Lab3D.GetChildGameObjectStartsWith(gmeShow, "idKeDuKuang").GetComponent<RawImage>().texture = renderTexture;
            gmeShow.SetActive(false);
        }

        gmeLinkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_cot");
        // Post-increment: if the counter is 4, the name is "wenduji4" and the counter becomes 5,
        // so showName's ObjNameNO - 1 reuses the same 4.
        this.gameObject.name = objNamePrefix + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = Lab3D.language.cube + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = Lab3D.language.WenDuJi;
        labObj.type = Lab3D.language.Cube;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = false;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigidbody.useGravity;
            labObj.isKinematic = rigidbody.isKinematic;
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 0.03f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        //限制转动
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //limit V
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Only downward vertical speed down to -10 is allowed; X and Z use type 1 with zero
        // bounds.
        labObj.limitMinVelocity = new Vector3(0, -10f, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty _linkToProperty = new Lab3D.LinkToProperty();
        _linkToProperty.linkType = Lab3D.language.Ball;
        _linkToProperty.linkNameSW = Lab3D.language.Cube;
        _linkToProperty.position = new Vector3(0, 0, 0);
        _linkToProperty.xRevType = 1;
        _linkToProperty.yRevType = 2;
        _linkToProperty.zRevType = 1;
        _linkToProperty.rangeMin.x = 0f;
        _linkToProperty.rangeMin.y = -0.13f;
        _linkToProperty.rangeMax.y = 0.13f;
        _linkToProperty._rangeMin.y = -0.13f;
        _linkToProperty._rangeMax.y = 0.13f;
        _linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(_linkToProperty);

        Lab3D.AddTCBoxA(labObj, Lab3D.language.Cube);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0);
        // The menu holds exactly one entry, so iCount and both arrays have length 1.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = Lab3D.language.CalibrateScale;
        labObj.labMenu.iMenuState[0] = 2;
        labObj.settingDialogName = "";

        Lab3D.labObjs.Add(labObj);
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
    {
        // Reapplies the transform captured in Awake, then clamps it through FixPosition and
        // FixVelocity before the first frame.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one full Update pass immediately, so the bar, camera and links match fWenDu before
        // anything renders.
        Update();

    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
    {
        float pos;
        LabObjectChem newP;
        float dtmp, hxpos, wendu;

        if (labObj.limitEXType == 0 && this.gameObject.layer == LayerMask.NameToLayer("Cube"))
        {
            labObj.limitEXType = 1;
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        pos = 0f;
        newP = LabRongQi.WorldPositionInWitchRongQi(this.gameObject.transform.position, out pos);
        if (newP == null)
        {
            // Outside a container, the gap closes at one seventh per second. For example, with a
            // target of 20, fWenDu 90 and a 0.02 s frame, the change is -70/7*0.02 = -0.2.
            fWenDu += (Lab3D.environmentT - Lab3D.standardT - fWenDu) / 7f * Time.deltaTime;
            if (gmeShow.activeSelf)
            {
                gmeShow.SetActive(false);
            }
        }
        else
        {
            // The direct-read scene copies the container value outright, skipping all smoothing.
            if (Lab3D.currentSceneName == directReadSceneName)
            {
                fWenDu = newP.chemContainer.wendu;
            }
            else if (pos < -0.005f || Lab3D.currentSceneName == heatSceneName)
            {
                // Positive steps below 3 are raised to 3, so rising readings climb at least 3 per
                // second. Falling steps keep their proportional size.
                dtmp = (newP.chemContainer.wendu - fWenDu) / 2f;
                if (dtmp < 3f && dtmp > 0f)
                    dtmp = 3f;
                fWenDu += dtmp * Time.deltaTime;
            }
            else if (newP.chemContainer.isMiFeng)
            {
                dtmp = 0f;
                // The target falls linearly with pos, from the container value at pos = -0.005 to
                // 10 less at the top height hxpos measured from cutPlanePosition.y.
                hxpos = newP.labRongQi.HVStep[newP.labRongQi.HVCount - 1, 0] * 1.2f;
                wendu = newP.chemContainer.wendu - (pos + 0.005f) / (hxpos - newP.labRongQi.cutPlanePosition.y) * 10f;
                // If the depth-adjusted target is 20 or below, dtmp stays 0 and the reading holds
                // still.
                if (wendu > 20f)
                    dtmp = (wendu - fWenDu) / 3f;
                if (dtmp < 2f && dtmp > 0f)
                    dtmp = 2f;
                fWenDu += dtmp * Time.deltaTime;
            }
            else
            {
                hxpos = newP.labRongQi.HVStep[newP.labRongQi.HVCount - 1, 0] * 1.2f;
                // The target blends linearly from the container value at pos = -0.005 to the
                // ambient value (environmentT converted by 273.15) at the top height.
                wendu = newP.chemContainer.wendu - (pos + 0.005f) / (hxpos - newP.labRongQi.cutPlanePosition.y) * (newP.chemContainer.wendu - (Lab3D.environmentT - 273.15f));
                dtmp = (wendu - fWenDu) / 5f;
                if (dtmp < 2f && dtmp > 0f)
                    dtmp = 2f;
                fWenDu += dtmp * Time.deltaTime;
            }

            // The magnified panel is shown only for containers where isMiFeng is false.
            if (!gmeShow.activeSelf && !newP.chemContainer.isMiFeng)
            {
                gmeShow.SetActive(true);
            }
        }

        //设置刻度显示
        if (fWenDu <= 100f)
            gmeKeDu.transform.localScale = new Vector3(1, 4.25f + fWenDu * 5.958f / 100, 1);
        else
            gmeKeDu.transform.localScale = new Vector3(1f, 10.2028f, 1f);

        // Uses lossyScale, so any parent scaling shifts the camera. With unit parents, a full bar
        // places the camera at 0.01116 + 0.20416 = 0.21532.
        gmeCamera.transform.localPosition = new Vector3(0, 0.01116f + 0.20416f * (gmeKeDu.transform.lossyScale.y / 10.208f), -0.0247f);

        if (gmeShow != null)
            gmeShow.transform.position = new Vector3(gmeShow.transform.position.x, gmeCamera.transform.position.y, this.gameObject.transform.position.z);

        if (gmeTextNoraml != null)
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

        // While the object is on the "Cube" layer and mouseState is 1, physics is frozen so the
        // drag controls the position. Otherwise the stored settings return and horizontal velocity
        // is cleared.
        if (this.gameObject.layer == LayerMask.NameToLayer("Cube") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos reads them, and again at the end.
        // This way they reflect the position after it is snapped and clamped.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
    {
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
    {
        // The first entry follows the "_cot" child and the second follows the object's own origin.
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		GameObject linkedtogme = null;

		// Links do not move the object during the same drag state that freezes its physics.
		if (this.gameObject.layer == LayerMask.NameToLayer("Cube") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (var link in labObj.linkedTos)
		{
			if (link.linkType != Lab3D.language.IsSimpleHook)
			{
				// For Ball links the "_cot" child's local offset is subtracted, so the child, not
				// the origin, lands on the link point. When there are several links, the last one
				// processed sets the final position.
				if (link.linkToProperty.linkType == Lab3D.language.Ball)
					labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition - gmeLinkToCenter.transform.localPosition;
				else
					labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Cube") || labObj.linkedTos.Count == 1)
			{
				// Simple hooks only copy the linked object's Z. This happens while on the "Cube"
				// layer or when this is the sole link.
				linkedtogme = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedtogme.transform.position.z);
			}
		}
    }
}
